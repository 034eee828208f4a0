/*
 * Styles a product cell's image and switches one layout constraint according to the accessibility
 * text setting. Setup gives the lazy-loading image rounded corners and a black border.
 * ApplyBindings turns the delivery title stack view's constraint off when accessibility font sizes
 * are on, and on otherwise. The other outlets are only declared here and released through
 * ReleaseDesignerOutlets.
 */
using Foundation;
using Ralmevik.Core.Intefaces.ViewModel.Product;
using Ralmevik.Core.Intefaces.ViewModel.Product.Main;
using Ralmevik.Core.Intefaces.ViewModel.Product.Product;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Util;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("ImageWithDescriptionTableViewCell")]
    public class ImageWithDescriptionTableViewCell : BaseTableViewCell
    {
        protected override void Setup()
        {
            // A 21-point radius rounds the layer's corners; an image 42 points square would
            // therefore appear as a circle.
            ProductImage.Layer.CornerRadius = 21;
            ProductImage.Configure();
            // A 1-point border in black; the layer takes a CGColor, so the UIColor is converted
            // first.
            ProductImage.Layer.BorderWidth = 1;
            ProductImage.Layer.BorderColor = UIColor.Black.CGColor;
        }

        protected override void ApplyBindings()
        {
            // The constraint is set in both branches, so its state always follows the current
            // check. If only the false branch existed, a cell that ran once with larger text would
            // keep the constraint off after the setting was turned back down.
            if (DeviceHelper.IsAccessibilityFontEnabled())
            {
                // With accessibility sizes on, the constraint is deactivated so it no longer
                // limits the stack view's layout.
                DeliveryTitleStackViewHeightConstraint.Active = false;
            }
            else
            {
                DeliveryTitleStackViewHeightConstraint.Active = true;
            }
        }

        [Outlet]
        private UILabel ABHDetailLabel { get; set; }

        [Outlet]
        private UILabel DeliveryDateLabel { get; set; }

        [Outlet]
        private UIStackView DeliveryTitleStackView { get; set; }

        [Outlet]
        private NSLayoutConstraint DeliveryTitleStackViewHeightConstraint { get; set; }

        [Outlet]
        private UILabel ItemPriceLabel { get; set; }

        [Outlet]
        private UIView MainView { get; set; }

        [Outlet]
        private NSLayoutConstraint PriceViewWidthConstraint { get; set; }

        [Outlet]
        private MvxLazyImageLoadingView ProductImage { get; set; }

        [Outlet]
        private UIButton ProductItemButton { get; set; }

        /// <summary>
        /// Disposes each outlet's native view or constraint and clears the property. The null
        /// checks skip outlets that were never connected and make a repeat call do nothing.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (ABHDetailLabel != null)
            {
                ABHDetailLabel.Dispose();
                ABHDetailLabel = null;
            }

            if (DeliveryDateLabel != null)
            {
                DeliveryDateLabel.Dispose();
                DeliveryDateLabel = null;
            }

            if (DeliveryTitleStackView != null)
            {
                DeliveryTitleStackView.Dispose();
                DeliveryTitleStackView = null;
            }

            if (DeliveryTitleStackViewHeightConstraint != null)
            {
                DeliveryTitleStackViewHeightConstraint.Dispose();
                DeliveryTitleStackViewHeightConstraint = null;
            }

            if (ItemPriceLabel != null)
            {
                ItemPriceLabel.Dispose();
                ItemPriceLabel = null;
            }

            if (MainView != null)
            {
                MainView.Dispose();
                MainView = null;
            }

            if (PriceViewWidthConstraint != null)
            {
                PriceViewWidthConstraint.Dispose();
                PriceViewWidthConstraint = null;
            }

            if (ProductImage != null)
            {
                ProductImage.Dispose();
                ProductImage = null;
            }

            if (ProductItemButton != null)
            {
                ProductItemButton.Dispose();
                ProductItemButton = null;
            }
        }
    }
}
