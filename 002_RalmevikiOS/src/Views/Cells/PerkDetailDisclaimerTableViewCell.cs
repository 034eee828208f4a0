/*
 * Disclaimer cell that fills three labels (a title, a subtitle and the disclaimer body) from a
 * PerkDetailDisclaimerCellViewModel through one binding set applied in ApplyBindings.
 */
using Ralmevik.Core.ViewModels.Cell;
using Ralmevik.iOS.View.Base;
using Foundation;
using MvvmCross.Binding.BindingContext;
using UIKit;
using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("PerkDetailDisclaimerTableViewCell")]
    public class PerkDetailDisclaimerTableViewCell : BaseTableViewCell
    {
        /// <summary>
        /// Set-only property that writes straight into the subtitle label. The binding set targets
        /// DisclaimerSubtitle.Text directly, so this setter is a separate way to change the same
        /// text.
        /// </summary>
        public string Subtitle
        {
            set
            {
                DisclaimerSubtitle.Text = value;
            }
        }

        static PerkDetailDisclaimerTableViewCell()
        {
        }

        /// <summary>
        /// Each label takes its text from one view model property, and Apply at the end makes all
        /// three bindings live together.
        /// </summary>
        protected override void ApplyBindings()
        {
            var bindingSet = this.CreateBindingSet<PerkDetailDisclaimerTableViewCell, PerkDetailDisclaimerCellViewModel>();
            bindingSet.Bind(DisclaimerSubtitle).For(x => x.Text).To(x => x.Questions);
            bindingSet.Bind(Disclaimer).For(x => x.Text).To(x => x.PoolPerksDisclaimer);
            bindingSet.Bind(DisclaimerTitle).For(x => x.Text).To(x => x.Disclaimer);
            bindingSet.Apply();
        }

        [Outlet]
        private UILabel Disclaimer { get; set; }

        [Outlet]
        private UILabel DisclaimerSubtitle { get; set; }

        [Outlet]
        private UILabel DisclaimerTitle { get; set; }

        /// <summary>
        /// Each outlet is disposed and then nulled; the null checks make a second call skip outlets
        /// that are already released.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (DisclaimerSubtitle != null)
            {
                DisclaimerSubtitle.Dispose();
                DisclaimerSubtitle = null;
            }

            if (Disclaimer != null)
            {
                Disclaimer.Dispose();
                Disclaimer = null;
            }

            if (DisclaimerTitle != null)
            {
                DisclaimerTitle.Dispose();
                DisclaimerTitle = null;
            }
        }
    }
}
