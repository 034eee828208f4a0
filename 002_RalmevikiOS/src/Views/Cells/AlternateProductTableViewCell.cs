/*
 * A table cell showing an alternative product. ApplyBindings ties a title label, a product name
 * label, a price label, a lazily loaded product image and an add-to-cart button to an
 * AlternateProductCellViewModel through an MvvmCross binding set. The button gets both its caption
 * and its tap command from the view model, so the cell keeps no product state of its own. Values
 * flow from the view model into the views, and a tap flows back through the command.
 */
using Foundation;
using static Ralmevik.DTO.Product;
using Ralmevik.iOS.Constants;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.ViewModels.AlternatePrdoucts;
using Ralmevik.iOS.View.Base;
using static Ralmevik.SAL.Constants;
using ObjCRuntime;
using UIKit;
using Ralmevik.iOS.Views.Fragments;
using CoreGraphics;
using Ralmevik.iOS.Views.Fragments.Product;
using Ralmevik.Core.Tools;
using MvvmCross.Binding.BindingContext;
using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("AlternateProductTableViewCell")]
    public class AlternateProductTableViewCell : BaseTableViewCell
    {

        protected override void Setup()
        {
        }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<AlternateProductTableViewCell, AlternateProductCellViewModel>();
            // Binding a UILabel with no For(...) uses its default target, the label's Text, so
            // these three lines show the view-model strings as they are.
            set.Bind(TitleLabel).To(vm => vm.CardTitle);
            set.Bind(ProductNameLabel).To(vm => vm.ProductName);
            set.Bind(ProductPriceLabel).To(vm => vm.ProductPrice);
            // The view model's ProductImage value goes to the control's ImageUrl property, and the
            // control loads the picture from it instead of receiving an image object.
            set.Bind(ProductImage).For(v => v.ImageUrl).To(vm => vm.ProductImage);
            // The button is bound twice: this line sets its "Title" property to the caption, and
            // the next line binds its default target, the tap, to AddToCartCommand.
            set.Bind(AddToCartButton).For("Title").To(vm => vm.ButtonTitle);
            set.Bind(AddToCartButton).To(vm => vm.AddToCartCommand);
            // No values reach the views until Apply runs, so every binding must be added to the
            // set before this call.
            set.Apply();
        }

        [Outlet]
        Ralmevik.iOS.CustomControls.RoundedCornerButton AddToCartButton { get; set; }

        [Outlet]
        Ralmevik.iOS.CustomControls.MvxLazyImageLoadingView ProductImage { get; set; }

        [Outlet]
        UILabel ProductNameLabel { get; set; }

        [Outlet]
        UILabel ProductPriceLabel { get; set; }

        [Outlet]
        UILabel TitleLabel { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (AddToCartButton != null)
            {
                AddToCartButton.Dispose();
                AddToCartButton = null;
            }

            if (ProductImage != null)
            {
                ProductImage.Dispose();
                ProductImage = null;
            }

            if (ProductNameLabel != null)
            {
                ProductNameLabel.Dispose();
                ProductNameLabel = null;
            }

            if (ProductPriceLabel != null)
            {
                ProductPriceLabel.Dispose();
                ProductPriceLabel = null;
            }

            if (TitleLabel != null)
            {
                TitleLabel.Dispose();
                TitleLabel = null;
            }
        }
    }
}
