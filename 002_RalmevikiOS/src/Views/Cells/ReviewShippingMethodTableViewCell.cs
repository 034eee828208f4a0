/*
 * Shows the shipping methods on an order review, bound to a ReviewShippingMethodCellViewModel.
 * There is a section title, one primary option and one alternative option, each with a label and a
 * price. Both prices pass through the converter registered as Currency, while the title and option
 * labels are bound as plain text.
 */
using Foundation;
using UIKit;
using MvvmCross.Binding.BindingContext;
using Ralmevik.Core.Models;
using Ralmevik.iOS.View.Base;
using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("ReviewShippingMethodTableViewCell")]
    public class ReviewShippingMethodTableViewCell : BaseTableViewCell
    {
        static ReviewShippingMethodTableViewCell()
        { }

        protected override void ApplyBindings()
        {
            var bindingSetup = this.CreateBindingSet<ReviewShippingMethodTableViewCell, ReviewShippingMethodCellViewModel>();

            // Each option is a label and price pair. Both halves of a pair must read the same
            // option's properties, or a price would appear next to the wrong option.
            bindingSetup.Bind(AltShippingOptionLabel).To(vm => vm.AltShippingOptionLabel);
            bindingSetup.Bind(AltShippingPriceLabel).To(vm => vm.AltShippingOptionPrice).WithConversion("Currency");
            bindingSetup.Bind(PrimaryShippingOptionLabel).To(vm => vm.PrimaryShippingOptionLabel);
            bindingSetup.Bind(PrimaryShippingPriceLabel).To(vm => vm.PrimaryShippingOptionPrice).WithConversion("Currency");
            bindingSetup.Bind(ShippingMethodTitleLabel).To(vm => vm.ShippingMethodTitle);

            // The five bindings reach the labels only once Apply runs.
            bindingSetup.Apply();
        }
        #region Designer Outlets

        [Outlet]
        UILabel AltShippingOptionLabel { get; set; }

        [Outlet]
        UILabel AltShippingPriceLabel { get; set; }

        [Outlet]
        UILabel PrimaryShippingOptionLabel { get; set; }

        [Outlet]
        UILabel PrimaryShippingPriceLabel { get; set; }

        [Outlet]
        UIImageView SelectedAltShippingOptionImage { get; set; }

        [Outlet]
        UIImageView SelectedPrimaryShippingOptionImage { get; set; }

        [Outlet]
        UILabel ShippingMethodTitleLabel { get; set; }
        #endregion
        private void ReleaseDesignerOutlets()
        {
        }
    }
}
