/*
 * Shows a reward that has been added as a header, a description and an expiry date. All three are
 * plain text bound from a RewardAddedCellViewModel, and Setup does nothing.
 */
using Foundation;
using UIKit;
using Ralmevik.Core.ViewModels;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("RewardAddedTableViewCell")]
    public class RewardAddedTableViewCell : BaseTableViewCell
    {
        static RewardAddedTableViewCell()
        { }

        protected override void Setup()
        {
        }

        protected override void ApplyBindings()
        {
            var bindingSetup = this.CreateBindingSet<RewardAddedTableViewCell, RewardAddedCellViewModel>();

            bindingSetup.Bind(DescriptionLabel).To(vm => vm.Description);
            // DateExpiration reaches the label without a converter, so this cell does no date
            // formatting and shows the value as the view model supplies it.
            bindingSetup.Bind(ExpiryDateLabel).To(vm => vm.DateExpiration);
            bindingSetup.Bind(HeaderLabel).To(vm => vm.HeaderTitle);

            // Apply activates the three label bindings.
            bindingSetup.Apply();
        }

        #region Designer Outlets

        [Outlet]
        UILabel DescriptionLabel { get; set; }

        [Outlet]
        UILabel ExpiryDateLabel { get; set; }

        [Outlet]
        UILabel HeaderLabel { get; set; }

        [Outlet]
        UIView MainView { get; set; }
        #endregion
        private void ReleaseDesignerOutlets()
        {
        }
    }
}
