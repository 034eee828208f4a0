/*
 * Shows the customer and address block of an order review, bound to a CartExtensionModel rather
 * than a view model. Setup calls static initialisers on several converter classes, and the
 * bindings in ApplyBindings then refer to converters only by string name. The whole shipping
 * address object feeds the name, street and city labels through converters, and its phone number
 * is bound directly. The billing address feeds a second name label. Two order flags, pickup and
 * eGift, decide the visibility of the shipping view, the pickup view and the edit button.
 */
using Foundation;
using Ralmevik.Core.Models;
using Ralmevik.iOS.Converters;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Converters;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("ReviewOrderCustomerInffoTableViewCell")]
    public class ReviewOrderCustomerInffoTableViewCell : BaseTableViewCell
    {
        static ReviewOrderCustomerInffoTableViewCell()
        {
        }

        protected override void Setup()
        {
            // Each call is a static initialiser on a converter class from Ralmevik.iOS.Converters.
            // Converter names such as DeliveryShippingAddress and CityStateZipConverter are looked
            // up as strings below, so a spelling mismatch shows up only when a binding runs.
            StreetConverterClass.InitializeStreetConverterClasses();
            CityStateZipConverterClass.InitializeCityStateZipConverterClasses();
            DeliveryShippingAddress.InitializeDeliveryShippingAddress();
            DeliveryBillingAddress.InitializeDeliveryBillingAddress();
        }

        protected override void ApplyBindings()
        {
            var bindingSetup = this.CreateBindingSet<ReviewOrderCustomerInffoTableViewCell, CartExtensionModel>();
            // The whole ShippingAddress object is the source here, and the converter turns it into
            // the displayed text.
            bindingSetup.Bind(CustomerName).To(vm => vm.ShippingAddress).WithConversion("CustomerFullName");
            bindingSetup.Bind(AddressLabel).To(vm => vm.ShippingAddress).WithConversion("DeliveryShippingAddress");
            bindingSetup.Bind(CityStateZipLabel).To(vm => vm.ShippingAddress).WithConversion("CityStateZipConverter");
            // Only the phone number binds to a property of the address; the other address labels
            // format the whole object.
            bindingSetup.Bind(CustomerMobileNo).To(vm => vm.ShippingAddress.PhoneNumber);

            // These three lines use BindVisible with the converters registered as
            // Inverted_Boolean_To_Visibility and Boolean_To_Visibility. ReviewShippingView and
            // ReviewPickupView read the same IsPickupOrder flag through opposite converters.
            bindingSetup.Bind(EditButton).For("BindVisible").To(vm => vm.IsEgiftOrder).WithConversion("Inverted_Boolean_To_Visibility");
            bindingSetup.Bind(ReviewShippingView).For("BindVisible").To(vm => vm.IsPickupOrder).WithConversion("Inverted_Boolean_To_Visibility");
            bindingSetup.Bind(ReviewPickupView).For("BindVisible").To(vm => vm.IsPickupOrder).WithConversion("Boolean_To_Visibility");

            // This label uses the same CustomerFullName converter as CustomerName, but reads
            // BillingAddress instead of ShippingAddress.
            bindingSetup.Bind(AddressNameLabel).To(vm => vm.BillingAddress).WithConversion("CustomerFullName");

            bindingSetup.Apply();
        }

        #region Designer Outlets

        [Outlet]
        UILabel AddressLabel { get; set; }

        [Outlet]
        UILabel AddressNameLabel { get; set; }

        [Outlet]
        UILabel CityStateZipLabel { get; set; }

        [Outlet]
        UILabel CustomerEmail { get; set; }

        [Outlet]
        UILabel CustomerMobileNo { get; set; }

        [Outlet]
        UILabel CustomerName { get; set; }

        [Outlet]
        UIButton EditButton { get; set; }

        [Outlet]
        UIView MainView { get; set; }

        [Outlet]
        UIView ReviewPickupView { get; set; }

        [Outlet]
        UIView ReviewShippingView { get; set; }

        #endregion


        private void ReleaseDesignerOutlets()
        {
        }
    }
}
