/*
 * A card cell built on BaseCardTableViewCell for a best-seller promotion. ApplyBindings ties a
 * title, a description, a products image and a Shop Now button to a BestSellerCellViewModel. The
 * image arrives from the view model as a value that StringToUIImageValueConverter turns into a
 * UIImage. The button gets both its caption and its tap command from the view model. The card view
 * and title image outlets are not bound here; the cleanup method only releases them.
 */
using CoreGraphics;
using Foundation;
using Ralmevik.DTO.Marketing;
using Ralmevik.iOS.Constants;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.Views.Base;
using MvvmCross.Commands;
using UIKit;
using MvvmCross.Binding.BindingContext;
using Ralmevik.iOS.Extension;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Ralmevik.iOS.ViewModels.ContentManagement;
using static Ralmevik.SAL.Constants;
using MvvmCross.Platforms.Ios.Binding.Views.Gestures;
using MvvmCross.Platforms.Ios.Binding;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("BestSellerTableViewCell")]
    public class BestSellerTableViewCell : BaseCardTableViewCell
    {
        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<BestSellerTableViewCell, Ralmevik.Core.ViewModels.Cells.BestSellerCellViewModel>();
            set.Bind(TitleLabel).For(v => v.Text).To(vm => vm.Title);
            set.Bind(DescriptionLabel).For(v => v.Text).To(vm => vm.Description);
            // StringToUIImageValueConverter.Instance converts the view model's ProductsImage into
            // the UIImage that the Image property expects, reusing one shared converter instead of
            // creating one per binding.
            set.Bind(ProductsImage).For(v => v.Image).To(vm => vm.ProductsImage).WithConversion(StringToUIImageValueConverter.Instance);
            // BindTitle targets the button's title text; the next line binds the button's default
            // target, the tap, to ShopNowCommand.
            set.Bind(ShopNowButton).For(v => v.BindTitle()).To(vm => vm.ButtonTitle);
            set.Bind(ShopNowButton).To(vm => vm.ShopNowCommand);
            set.Apply();
        }

        [Outlet]
        UIView CardView { get; set; }

        [Outlet]
        UILabel DescriptionLabel { get; set; }

        [Outlet]
        UIImageView ProductsImage { get; set; }

        [Outlet]
        Ralmevik.iOS.CustomControls.RoundedCornerButton ShopNowButton { get; set; }

        [Outlet]
        UIImageView TitleImage { get; set; }

        [Outlet]
        UILabel TitleLabel { get; set; }

        /// <summary>
        /// Disposes and nulls all six outlets, including the card view and title image that the
        /// bindings never use.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (CardView != null)
            {
                CardView.Dispose();
                CardView = null;
            }

            if (DescriptionLabel != null)
            {
                DescriptionLabel.Dispose();
                DescriptionLabel = null;
            }

            if (ProductsImage != null)
            {
                ProductsImage.Dispose();
                ProductsImage = null;
            }

            if (ShopNowButton != null)
            {
                ShopNowButton.Dispose();
                ShopNowButton = null;
            }

            if (TitleImage != null)
            {
                TitleImage.Dispose();
                TitleImage = null;
            }

            if (TitleLabel != null)
            {
                TitleLabel.Dispose();
                TitleLabel = null;
            }
        }
    }
}
