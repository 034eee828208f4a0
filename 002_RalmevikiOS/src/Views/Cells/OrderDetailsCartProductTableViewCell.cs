/*
 * Table view cell for one product on the order details screen. ApplyBindings binds
 * OrderDetailsCartProductCellViewModel to the name, image, price and quantity label pairs, the
 * store pickup labels, and two buttons. For each button it binds a command, a title and
 * visibility, so an edit or add-to-cart action shows only when the view model allows it.
 * RoundBottom rounds the lower corners of RootView. Several outlets, among them the discounted
 * price, ship status, subscription and warranty views, are connected but never bound, so they show
 * only what the layout gives them. ReleaseDesignerOutlets disposes all twenty-two outlets.
 */
using System;
using Foundation;
using MvvmCross.Platforms.Ios.Views;
using Ralmevik.iOS.Views.Cells.MotionSensor;
using Ralmevik.iOS.CustomControls;
using CoreGraphics;
using UIKit;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using Ralmevik.Core.iOS.Binding.Target;
using Ralmevik.Core.iOS.Binding.Target.Theme;
using Ralmevik.Core.Control.Button;
using Ralmevik.Core.Util;
using Ralmevik.Core.Util;
using Ralmevik.Core.Control.Label;
using Ralmevik.Core.Control.Image;
using Ralmevik.Core.Control.View;
using Ralmevik.Core.Control.Temp;
using Ralmevik.ViewModel.Cell;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("OrderDetailsCartProductTableViewCell")]
    public class OrderDetailsCartProductTableViewCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        /// <summary>
        /// Write-only property: a value such as 12 goes straight to RootView's
        /// LayerCornerRadiusBottom, and nothing can read it back through this property.
        /// </summary>
        public int RoundBottom { set => RootView.LayerCornerRadiusBottom = value; }

        public OrderDetailsCartProductTableViewCell(IntPtr handle) : base(handle)
        {
        }

        /// <summary>
        /// Empty override: the cell adds no setup beyond what the base cell does.
        /// </summary>
        protected override void Setup()
        {

        }

        protected override void ApplyBindings()
        {
            // The set is typed to OrderDetailsCartProductCellViewModel, so the member names in the
            // lambdas are checked at compile time; the bindings start only when Apply is called.
            var set = this.CreateBindingSet<OrderDetailsCartProductTableViewCell, Ralmevik.Core.ViewModels.Cells.OrderDetailsCartProductCellViewModel>();
            set.Bind(Name).To(vm => vm.Name);
            // Binds the lazy image view's URL, so ImageUrl is loaded when the binding sets it.
            set.Bind(Image).For(v => v.ImageUrl).To(vm => vm.ImageUrl);
            // Each price and quantity value has a separate caption label, so the caption text also
            // comes from the view model and is not fixed in the layout.
            set.Bind(PriceLabel).To(vm => vm.PriceLabel);
            set.Bind(Price).To(vm => vm.Price);
            set.Bind(QtyLabel).To(vm => vm.QuantityLabel);
            set.Bind(Qty).To(vm => vm.Quantity);
            // Store pickup title and detail both come from the view model.
            set.Bind(StorePickupTitleLabel).To(vm => vm.StorePickupTitle);
            set.Bind(StorePickupDetailLabel).To(vm => vm.StorePickupDetail);
            // With no For, MvvmCross binds a UIButton's default target, its tap, so tapping the
            // button runs EditCommand, and the command's CanExecute can turn the button on or off.
            set.Bind(EditButton).To(vm => vm.EditCommand);
            // BindTitle and BindVisible, from the imported MvvmCross iOS binding extensions, name
            // the button's title and visibility as targets, so ShowEdit hides the whole button.
            set.Bind(EditButton).For(v => v.BindTitle()).To(vm => vm.EditButtonTitle);
            set.Bind(EditButton).For(v => v.BindVisible()).To(vm => vm.ShowEdit);
            // AddToCart uses the same three bindings as EditButton: tapping runs its command,
            // AddToCartText sets its title and IsAddToCartVisible sets whether it shows.
            set.Bind(AddToCart).To(vm => vm.AddToCartCommand);
            set.Bind(AddToCart).For(v => v.BindTitle()).To(vm => vm.AddToCartText);
            set.Bind(AddToCart).For(v => v.BindVisible()).To(vm => vm.IsAddToCartVisible);
            set.Apply();
        }

        [Outlet]
        RoundedCornerButton AddToCart { get; set; }

        [Outlet]
        UIButton EditButton { get; set; }

        [Outlet]
        MvxLazyImageLoadingView Image { get; set; }

        [Outlet]
        UILabel Name { get; set; }

        [Outlet]
        UILabel Price { get; set; }

        /// <summary>
        /// Not bound in ApplyBindings. Like QtyWrapper, SeperatorView, ShipStatusLabel and the
        /// subscription and warranty outlets below, it keeps whatever the layout gives it.
        /// </summary>
        [Outlet]
        UILabel PriceAfterItemDiscount { get; set; }

        [Outlet]
        UILabel PriceLabel { get; set; }

        [Outlet]
        UILabel Qty { get; set; }

        [Outlet]
        UILabel QtyLabel { get; set; }

        [Outlet]
        UIView QtyWrapper { get; set; }

        /// <summary>
        /// The view whose bottom corner radius is set through RoundBottom.
        /// </summary>
        [Outlet]
        UIView RootView { get; set; }

        [Outlet]
        UIView SeperatorView { get; set; }

        [Outlet]
        UILabel ShipStatusLabel { get; set; }

        [Outlet]
        UILabel StorePickupDetailLabel { get; set; }

        [Outlet]
        UILabel StorePickupTitleLabel { get; set; }

        [Outlet]
        UIStackView SubscriptionContainer { get; set; }

        [Outlet]
        UIImageView SubscriptionImage { get; set; }

        [Outlet]
        UILabel SubscriptionTitleLabel { get; set; }

        [Outlet]
        UIStackView WarrantyContainer { get; set; }

        [Outlet]
        UILabel WarrantyFreeLabel { get; set; }

        [Outlet]
        UILabel WarrantyPrice { get; set; }

        [Outlet]
        UILabel WarrantyPriceLabel { get; set; }

        [Outlet]
        UILabel WarrantyTitleLabel { get; set; }

        /// <summary>
        /// Checks each outlet for null before disposing it and then clears the property, so a
        /// second call finds every outlet already null and does nothing.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (AddToCart != null)
            {
                AddToCart.Dispose();
                AddToCart = null;
            }

            if (EditButton != null)
            {
                EditButton.Dispose();
                EditButton = null;
            }

            if (Image != null)
            {
                Image.Dispose();
                Image = null;
            }

            if (Name != null)
            {
                Name.Dispose();
                Name = null;
            }

            if (Price != null)
            {
                Price.Dispose();
                Price = null;
            }

            if (PriceAfterItemDiscount != null)
            {
                PriceAfterItemDiscount.Dispose();
                PriceAfterItemDiscount = null;
            }

            if (PriceLabel != null)
            {
                PriceLabel.Dispose();
                PriceLabel = null;
            }

            if (Qty != null)
            {
                Qty.Dispose();
                Qty = null;
            }

            if (QtyLabel != null)
            {
                QtyLabel.Dispose();
                QtyLabel = null;
            }

            if (QtyWrapper != null)
            {
                QtyWrapper.Dispose();
                QtyWrapper = null;
            }

            if (RootView != null)
            {
                RootView.Dispose();
                RootView = null;
            }

            if (SeperatorView != null)
            {
                SeperatorView.Dispose();
                SeperatorView = null;
            }

            if (ShipStatusLabel != null)
            {
                ShipStatusLabel.Dispose();
                ShipStatusLabel = null;
            }

            if (StorePickupDetailLabel != null)
            {
                StorePickupDetailLabel.Dispose();
                StorePickupDetailLabel = null;
            }

            if (StorePickupTitleLabel != null)
            {
                StorePickupTitleLabel.Dispose();
                StorePickupTitleLabel = null;
            }

            if (SubscriptionContainer != null)
            {
                SubscriptionContainer.Dispose();
                SubscriptionContainer = null;
            }

            if (SubscriptionImage != null)
            {
                SubscriptionImage.Dispose();
                SubscriptionImage = null;
            }

            if (SubscriptionTitleLabel != null)
            {
                SubscriptionTitleLabel.Dispose();
                SubscriptionTitleLabel = null;
            }

            if (WarrantyContainer != null)
            {
                WarrantyContainer.Dispose();
                WarrantyContainer = null;
            }

            if (WarrantyFreeLabel != null)
            {
                WarrantyFreeLabel.Dispose();
                WarrantyFreeLabel = null;
            }

            if (WarrantyPrice != null)
            {
                WarrantyPrice.Dispose();
                WarrantyPrice = null;
            }

            if (WarrantyPriceLabel != null)
            {
                WarrantyPriceLabel.Dispose();
                WarrantyPriceLabel = null;
            }

            if (WarrantyTitleLabel != null)
            {
                WarrantyTitleLabel.Dispose();
                WarrantyTitleLabel = null;
            }
        }
    }
}
