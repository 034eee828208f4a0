/*
 * Message cell with two labels, a header and a body. After the base bindings run, they take their
 * text from MissingMessageHeader and MissingHistoryMessage on a
 * PerksMissingHistoryMessageViewModel. Setup adds nothing beyond the base class setup.
 */
using Ralmevik.Core.ViewModels.Cell;
using Ralmevik.iOS.View.Base;
using Foundation;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("PerksMissingHistoryMessageTableViewCell")]
    public class PerksMissingHistoryMessageTableViewCell : BaseTableViewCell
    {
        static PerksMissingHistoryMessageTableViewCell()
        {
        }

        protected override void Setup()
        {
            base.Setup();
         
        }


        protected override void ApplyBindings()
        {
            base.ApplyBindings();
            // Both labels are bound in one set, and Apply makes both bindings live together.
            var bindingSet = this.CreateBindingSet<PerksMissingHistoryMessageTableViewCell, PerksMissingHistoryMessageViewModel>();
            bindingSet.Bind(MissingHistoryLabel).For(x => x.Text).To(x => x.MissingMessageHeader);
            bindingSet.Bind(MissingHistoryLabelMsg).For(x => x.Text).To(x => x.MissingHistoryMessage);
            bindingSet.Apply();
        }

        [Outlet]
        private UILabel MissingHistoryLabel { get; set; }

        [Outlet]
        private UILabel MissingHistoryLabelMsg { get; set; }

        [Outlet]
        private UIView RoundedView { get; set; }

        /// <summary>
        /// Releases all three outlets, including RoundedView, which takes no binding in this class.
        /// Each outlet is disposed and then nulled, so repeated calls skip it.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (MissingHistoryLabel != null)
            {
                MissingHistoryLabel.Dispose();
                MissingHistoryLabel = null;
            }

            if (MissingHistoryLabelMsg != null)
            {
                MissingHistoryLabelMsg.Dispose();
                MissingHistoryLabelMsg = null;
            }

            if (RoundedView != null)
            {
                RoundedView.Dispose();
                RoundedView = null;
            }
        }
    }
}
