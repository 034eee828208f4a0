/*
 * Shows a header cell whose only content is a welcome label, bound to HeaderText on a
 * HomeWelcomeHeaderCellViewModel. BaseTableViewCell runs the empty Setup and then ApplyBindings
 * once the nib wakes, so WelcomeLabel is connected when the binding is made.
 */
using Foundation;
using Ralmevik.Core;
using Ralmevik.Core.ViewModels.Home;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Home
{
    [Register("WelcomeHeaderTableViewCell")]
    public class WelcomeHeaderTableViewCell : BaseTableViewCell
    {
        static WelcomeHeaderTableViewCell()
        {
        }

        protected override void Setup()
        {
        }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<WelcomeHeaderTableViewCell, Ralmevik.Core.ViewModels.Cells.HomeWelcomeHeaderCellViewModel>();

            // The only binding here; the label shows HeaderText and changes when that property
            // changes.
            set.Bind(WelcomeLabel).For(x => x.Text).To(x => x.HeaderText);

            // The binding takes effect only once Apply runs.
            set.Apply();
        }

        #region Outlets
#pragma warning disable 0169, 0414, 0649
        [Outlet]
        UILabel WelcomeLabel { get; set; }
#pragma warning restore 0169, 0414, 0649
        #endregion

        void ReleaseDesignerOutlets()
        {
        }
    }
}
