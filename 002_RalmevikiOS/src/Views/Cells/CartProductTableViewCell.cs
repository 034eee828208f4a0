/*
 * Shows one cart line item in a table row by binding its labels, image and buttons to a
 * CartProductCellViewModel. Two overrides of the base cell's hooks do the work: Setup subscribes
 * to the binding context's data-context event, and ApplyBindings declares every link between a
 * control and the view model and switches them all on at once. Two write-only flags fade the
 * ship-to-home and store-pickup option blocks by changing their alpha. A product id setter puts
 * the same integer tag on the image button and the name button, and both of those buttons run the
 * product detail command. The controls come from the cell's layout file through the Connect-named
 * outlets at the bottom.
 */
using System;
using Ralmevik.DTO;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Extensions;
using CoreGraphics;
using Foundation;
using MvvmCross.Platforms.Ios.Binding;
using UIKit;
using Ralmevik.Core.Utilities;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// The Register name exposes the class to the Objective-C runtime under this exact string,
    /// which the layout file must use as the cell's custom class for this code to be attached.
    /// </summary>
    [Register("CartProductTableViewCell")]
    public class CartProductTableViewCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        static CartProductTableViewCell() { }
        #region Binding porperty in cs file
        /// <summary>
        /// Write-only, so it can only be set. True gives alpha 0 and false gives alpha 1. The
        /// pickup block fades out but keeps its place and size in the surrounding layout. UIKit
        /// also skips views with near-zero alpha when it looks for which view was touched, so the
        /// block's tap binding cannot fire while it is faded.
        /// </summary>
        public bool StorePickUpcpntainerInvisible
        {
            set
            {
                StorePickupContainer.Alpha = value ? 0 : 1;
            }
        }

        /// <summary>
        /// Works the same way for the ship-to-home block. The two flags are independent, so both
        /// blocks can be visible at once, or both faded at once.
        /// </summary>
        public bool ShipToHomecontainerInvisible
        {
            set
            {
                ShipToHomeContainer.Alpha = value ? 0 : 1;
            }
        }

        /// <summary>
        /// Converts the id with ToNullableInt and writes the result as the Tag of both product
        /// buttons, falling back to 0 when the conversion gives null. For example, a value that
        /// converts to 42 tags both buttons 42, and a value that gives null tags both 0. The string
        /// itself is not stored and there is no getter.
        /// </summary>
        public string ProductItemId
        {
            set
            {
                ProductItemButton.Tag = value.ToNullableInt() ?? 0;
                bName.Tag = value.ToNullableInt() ?? 0;

            }
        }

        /// <summary>
        /// Every binding is added to one set, and none of them takes effect until the final Apply
        /// call, so new bindings must go above it. A Bind without For targets MvvmCross's default
        /// property: Text for a label and the tap command for a button. That is why Remove can
        /// carry both a title binding and a command binding.
        /// </summary>
        protected override void ApplyBindings()
        {
            // The set is typed to this cell and CartProductCellViewModel, so each To expression is
            // checked against that view model's members when the code compiles.
            var set = MvvmCross.Binding.BindingContext.MvxBindingContextOwnerExtensions.CreateBindingSet<CartProductTableViewCell, Ralmevik.Core.ViewModels.Cells.CartProductCellViewModel>(this);
            set.Bind(Name).To(vm => vm.Name);
            // Image is a custom lazy-loading view, so its ImageUrl target has to be named with
            // For.
            set.Bind(Image).For(v => v.ImageUrl).To(vm => vm.ImageUrl);
            set.Bind(Price).To(vm => vm.Price);
            set.Bind(QtyLabel).To(vm => vm.QuantityLabel);
            // Qty and QtyLabel are separate labels, one for the value and one for its caption,
            // each fed by its own view model property.
            set.Bind(Qty).To(vm => vm.Quantity);
            // A tap on the quantity opens the quantity picker; Remove takes the item out.
            set.Bind(QtyWrapper).For(v => v.BindTap()).To(vm => vm.ChangeQuantityCommand);
            set.Bind(Remove).For(v => v.BindTitle()).To(vm => vm.RemoveLabel);
            set.Bind(Remove).To(vm => vm.RemoveCommand);
            // Ship to address or pick up in store: a tap on either option switches to it, and
            // Change picks another store.
            set.Bind(ShipmentOptionTitleLabel).To(vm => vm.ShippingOptionTitle);
            set.Bind(ShipmentOptionDetailLabel).To(vm => vm.ShippingOptionDetail);
            // Both option containers run the same ChangeShippingOptionCommand with no parameter.
            // The binding therefore tells the view model nothing about which container was tapped.
            set.Bind(ShipToHomeContainer).For(v => v.BindTap()).To(vm => vm.ChangeShippingOptionCommand);
            set.Bind(StorePickupTitleLabel).To(vm => vm.StorePickupTitle);
            set.Bind(StorePickupDetailLabel).To(vm => vm.StorePickupDetail);
            set.Bind(StorePickupContainer).For(v => v.BindTap()).To(vm => vm.ChangeShippingOptionCommand);
            // Each selection indicator gets its own converter instance, which turns the view
            // model's value into the UIImage the image view shows.
            set.Bind(SelectedShipToAddressImage).For(v => v.Image).To(vm => vm.ShipToAddressSelectedImage).WithConversion(new ImageNameToUIImageConverter());
            set.Bind(SelectedStorePickupImage).For(v => v.Image).To(vm => vm.StorePickupSelectedImage).WithConversion(new ImageNameToUIImageConverter());
            // Change takes its title and its command from two separate view model properties.
            set.Bind(Change).For(v => v.BindTitle()).To(vm => vm.ChangeButtonTitle);
            set.Bind(Change).To(vm => vm.ChangeStoreCommand);
            // The product's image and name open its details; the cart row has no add-to-cart.
            set.Bind(ProductItemButton).To(vm => vm.ViewProductDetailCommand);
            set.Bind(bName).To(vm => vm.ViewProductDetailCommand);
            // The container and the button follow the same flag, so they show and hide together.
            // Unlike the two alpha flags above, BindVisible works through the views' hidden state.
            set.Bind(AddToCartContainer).For(v => v.BindVisible()).To(vm => vm.IsAddToCartVisible);
            set.Bind(AddToCartButton).For(v => v.BindVisible()).To(vm => vm.IsAddToCartVisible);
            set.Apply();
        }
        /// <summary>
        /// Removing the handler before adding it leaves at most one subscription from this cell,
        /// even if Setup runs more than once. This way the handler never fires twice for a single
        /// data-context change.
        /// </summary>
        protected override void Setup()
        {
            this.DelaysContentTouches = false;

            BindingContext.DataContextChanged -= BindingContext_DataContextChanged;
            BindingContext.DataContextChanged += BindingContext_DataContextChanged;
        }
        void BindingContext_DataContextChanged(object sender, EventArgs e)
        {

        }
        #endregion
        #region private property
        /// <summary>
        /// Each outlet is filled from the layout file using the name passed to Connect. The
        /// property can be renamed, but the Connect string must still match the layout's outlet
        /// name, or the property stays null and any code that uses it fails.
        /// </summary>
        [global::Foundation.Outlet]
        [global::Foundation.Connect("ABHTitle")]
        private global::UIKit.UILabel ABHTitle { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("AddOnsContainer")]
        private global::UIKit.UIStackView AddOnsContainer { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("AddToCartButton")]
        private Ralmevik.iOS.CustomControls.RoundedCornerButton AddToCartButton { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("AddToCartContainer")]
        private global::UIKit.UIView AddToCartContainer { get; set; }


        /// <summary>
        /// The second product button. ProductItemId tags it alongside ProductItemButton, and it is
        /// bound to the same detail command.
        /// </summary>
        [global::Foundation.Outlet]
        [global::Foundation.Connect("bName")]
        private global::UIKit.UIButton bName { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("BopisNotAvailableLabel")]
        private global::UIKit.UILabel BopisNotAvailableLabel { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("BOPISNotAvailableStackView")]
        private global::UIKit.UIStackView BOPISNotAvailableStackView { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("BopisNotAvailalbleTopConstraint")]
        private global::UIKit.NSLayoutConstraint BopisNotAvailalbleTopConstraint { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("CartProductMainView")]
        private global::UIKit.UIView CartProductMainView { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("CartProductStackView")]
        private global::UIKit.UIStackView CartProductStackView { get; set; }


        /// <summary>
        /// The button that runs ChangeStoreCommand, with its title bound to ChangeButtonTitle.
        /// </summary>
        [global::Foundation.Outlet]
        [global::Foundation.Connect("Change")]
        private global::UIKit.UIButton Change { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("DeliveryOrStorePickuoNotAvailableLabel")]
        private global::UIKit.UILabel DeliveryOrStorePickuoNotAvailableLabel { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("DeliveryOrStorePickuoNotStackView")]
        private global::UIKit.UIStackView DeliveryOrStorePickuoNotStackView { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("DeliveryStoreNotAvailableTopconstraint")]
        private global::UIKit.NSLayoutConstraint DeliveryStoreNotAvailableTopconstraint { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("DeliveryStorePickupUnavailableStackView")]
        private global::UIKit.UIStackView DeliveryStorePickupUnavailableStackView { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("EditButton")]
        private global::UIKit.UIButton EditButton { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("FreeLabel")]
        private global::UIKit.UILabel FreeLabel { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("FreeStackView")]
        private global::UIKit.UIStackView FreeStackView { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("FreightLabel")]
        private global::UIKit.UILabel FreightLabel { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("GiftDeliveryUnavailableLabel")]
        private global::UIKit.UILabel GiftDeliveryUnavailableLabel { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("GiftDeliveryUnavailableStackView")]
        private global::UIKit.UIStackView GiftDeliveryUnavailableStackView { get; set; }


        /// <summary>
        /// A custom image view whose ImageUrl is bound to the view model's ImageUrl.
        /// </summary>
        [global::Foundation.Outlet]
        [global::Foundation.Connect("Image")]
        private Ralmevik.iOS.CustomControls.MvxLazyImageLoadingView Image { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("ItemLabel")]
        private global::UIKit.UILabel ItemLabel { get; set; }

        [global::Foundation.Outlet]
        [global::Foundation.Connect("RalmevikWarrantySelected")]
        private global::UIKit.UIImageView RalmevikWarrantySelected { get; set; }

        [global::Foundation.Outlet]
        [global::Foundation.Connect("MinusBtn")]
        private global::UIKit.UIButton MinusBtn { get; set; }

        /// <summary>
        /// Shows the product name through the label's default Text binding.
        /// </summary>
        [global::Foundation.Outlet]
        [global::Foundation.Connect("Name")]
        private global::UIKit.UILabel Name { get; set; }

        [global::Foundation.Outlet]
        [global::Foundation.Connect("PlusBtn")]
        private global::UIKit.UIButton PlusBtn { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("Price")]
        private global::UIKit.UILabel Price { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("PriceAfterDiscount")]
        private global::UIKit.UILabel PriceAfterDiscount { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("PriceQuantityView")]
        private global::UIKit.UIStackView PriceQuantityView { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("PriceView")]
        private global::UIKit.UIStackView PriceView { get; set; }


        /// <summary>
        /// Tagged by ProductItemId and bound to ViewProductDetailCommand.
        /// </summary>
        [global::Foundation.Outlet]
        [global::Foundation.Connect("ProductItemButton")]
        private global::UIKit.UIButton ProductItemButton { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("PRoductNameHeightConstraint")]
        private global::UIKit.NSLayoutConstraint PRoductNameHeightConstraint { get; set; }

        [global::Foundation.Outlet]
        [global::Foundation.Connect("ProductQuantity")]
        private global::UIKit.UILabel ProductQuantity { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("PromoCodeLabel")]
        private global::UIKit.UILabel PromoCodeLabel { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("ProtectionPlanLabel")]
        private global::UIKit.UILabel ProtectionPlanLabel { get; set; }


        /// <summary>
        /// Shows the view model's Quantity value.
        /// </summary>
        [global::Foundation.Outlet]
        [global::Foundation.Connect("Qty")]
        private global::UIKit.UILabel Qty { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("QtyChevron")]
        private global::UIKit.UIImageView QtyChevron { get; set; }


        /// <summary>
        /// Shows QuantityLabel, the caption next to the quantity value.
        /// </summary>
        [global::Foundation.Outlet]
        [global::Foundation.Connect("QtyLabel")]
        private global::UIKit.UILabel QtyLabel { get; set; }


        /// <summary>
        /// A plain view rather than a button, so its tap comes from a BindTap gesture binding to
        /// ChangeQuantityCommand.
        /// </summary>
        [global::Foundation.Outlet]
        [global::Foundation.Connect("QtyWrapper")]
        private global::UIKit.UIView QtyWrapper { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("QuantityContainer")]
        private global::UIKit.UIStackView QuantityContainer { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("QuantityView")]
        private global::UIKit.UIStackView QuantityView { get; set; }


        /// <summary>
        /// Gets both its title and its tap command from the view model.
        /// </summary>
        [global::Foundation.Outlet]
        [global::Foundation.Connect("Remove")]
        private global::UIKit.UIButton Remove { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("RootView")]
        private global::UIKit.UIView RootView { get; set; }


        /// <summary>
        /// Its image comes from ShipToAddressSelectedImage through the converter.
        /// </summary>
        [global::Foundation.Outlet]
        [global::Foundation.Connect("SelectedShipToAddressImage")]
        private global::UIKit.UIImageView SelectedShipToAddressImage { get; set; }


        /// <summary>
        /// Its image comes from StorePickupSelectedImage through the converter.
        /// </summary>
        [global::Foundation.Outlet]
        [global::Foundation.Connect("SelectedStorePickupImage")]
        private global::UIKit.UIImageView SelectedStorePickupImage { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("SelectedSubscriptionImage")]
        private global::UIKit.UIImageView SelectedSubscriptionImage { get; set; }


        /// <summary>
        /// Shows ShippingOptionDetail inside the ship-to-home block.
        /// </summary>
        [global::Foundation.Outlet]
        [global::Foundation.Connect("ShipmentOptionDetailLabel")]
        private global::UIKit.UILabel ShipmentOptionDetailLabel { get; set; }


        /// <summary>
        /// Shows ShippingOptionTitle inside the ship-to-home block.
        /// </summary>
        [global::Foundation.Outlet]
        [global::Foundation.Connect("ShipmentOptionTitleLabel")]
        private global::UIKit.UILabel ShipmentOptionTitleLabel { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("ShippingContainer")]
        private global::UIKit.UIView ShippingContainer { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("ShipToAddressDetailLabel")]
        private global::UIKit.UILabel ShipToAddressDetailLabel { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("ShipToAddressLabel")]
        private global::UIKit.UILabel ShipToAddressLabel { get; set; }


        /// <summary>
        /// ShipToHomecontainerInvisible fades this stack view, and a tap on it runs
        /// ChangeShippingOptionCommand.
        /// </summary>
        [global::Foundation.Outlet]
        [global::Foundation.Connect("ShipToHomeContainer")]
        private global::UIKit.UIStackView ShipToHomeContainer { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("ShipToHomeContainerConstraint")]
        private global::UIKit.NSLayoutConstraint ShipToHomeContainerConstraint { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("ShipToHomeImageView")]
        private global::UIKit.UIView ShipToHomeImageView { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("SignInNow")]
        private global::UIKit.UILabel SignInNow { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("SignInView")]
        private global::UIKit.UIView SignInView { get; set; }


        /// <summary>
        /// StorePickUpcpntainerInvisible fades this stack view, and a tap on it runs the same
        /// ChangeShippingOptionCommand.
        /// </summary>
        [global::Foundation.Outlet]
        [global::Foundation.Connect("StorePickupContainer")]
        private global::UIKit.UIStackView StorePickupContainer { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("StorePickupContainerHeightConstraint")]
        private global::UIKit.NSLayoutConstraint StorePickupContainerHeightConstraint { get; set; }


        /// <summary>
        /// Shows StorePickupDetail inside the pickup block.
        /// </summary>
        [global::Foundation.Outlet]
        [global::Foundation.Connect("StorePickupDetailLabel")]
        private global::UIKit.UILabel StorePickupDetailLabel { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("StorePickupLocationLabel")]
        private global::UIKit.UILabel StorePickupLocationLabel { get; set; }


        /// <summary>
        /// Shows StorePickupTitle inside the pickup block.
        /// </summary>
        [global::Foundation.Outlet]
        [global::Foundation.Connect("StorePickupTitleLabel")]
        private global::UIKit.UILabel StorePickupTitleLabel { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("SubscriptionContainer")]
        private global::UIKit.UIStackView SubscriptionContainer { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("SubscriptionDetailLabel")]
        private global::UIKit.UILabel SubscriptionDetailLabel { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("SubscriptionTitleLabel")]
        private global::UIKit.UILabel SubscriptionTitleLabel { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("VariantLabel")]
        private global::UIKit.UILabel VariantLabel { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("WarrantyName")]
        private global::UIKit.UILabel WarrantyName { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("WarrantyNameView")]
        private global::UIKit.UIStackView WarrantyNameView { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("WarrantyPrice")]
        private global::UIKit.UILabel WarrantyPrice { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("WarrantyPriceView")]
        private global::UIKit.UIStackView WarrantyPriceView { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("WarrantyPromoPrice")]
        private global::UIKit.UILabel WarrantyPromoPrice { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("WarrantyView")]
        private global::UIKit.UIView WarrantyView { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("ZipCodeButton")]
        private global::UIKit.UIButton ZipCodeButton { get; set; }
        private void ReleaseDesignerOutlets()
        {
        }
        #endregion

    }
}
