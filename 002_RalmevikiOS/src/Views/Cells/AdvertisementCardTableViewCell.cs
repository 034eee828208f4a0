/*
 * Declares a card-style table cell whose title, description, product description, lazily loaded
 * product image, stack view and card views are connected as outlets. Both the setup and binding
 * hooks have empty bodies, so the class itself puts no data into these views. Its only behavior is
 * the cleanup method that disposes every outlet.
 */
using Foundation;
using Ralmevik.iOS;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.ViewModels;
using Ralmevik.iOS.View.Base;
using static Ralmevik.SAL.Constants;
using MvvmCross.Binding.BindingContext;
using UIKit;
using Ralmevik.DTO.Content;
using Ralmevik.SAL;
using CoreGraphics;
using System.ComponentModel.Design;
using MvvmCross.Binding;
using MvvmCross.Commands;
using Ralmevik.iOS.ViewModels.BannerViewModels;
using Ralmevik.DTO.Content.MarketingTile;
using Serilog;
using Ralmevik.iOS.ViewModels.Tile;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Registers the cell with the Objective-C runtime under this name, which is how an interface
    /// file refers to it.
    /// </summary>
    [Register("AdvertisementCardTableViewCell")]
    public class AdvertisementCardTableViewCell : BaseTableViewCell
    {
        protected override void Setup()
        {
        }
        protected override void ApplyBindings()
        {
        }

        [Outlet]
        UIStackView AccuCardStackView { get; set; }

        [Outlet]
        UIView CardTitleTop { get; set; }

        [Outlet]
        UIView CardView { get; set; }

        [Outlet]
        UILabel DescriptionLabel { get; set; }

        [Outlet]
        UILabel ProductDescription { get; set; }

        /// <summary>
        /// Typed as the app's lazy image-loading control rather than UIImageView, so disposing it
        /// below goes through that control's own Dispose.
        /// </summary>
        [Outlet]
        Ralmevik.iOS.CustomControls.MvxLazyImageLoadingView ProductImage { get; set; }

        /// <summary>
        /// The property keeps the spelling TitleLable because an outlet is connected by name;
        /// changing the spelling here alone would break the connection.
        /// </summary>
        [Outlet]
        UILabel TitleLable { get; set; }

        /// <summary>
        /// Releases the seven outlets in turn: each non-null view is disposed and its property set
        /// to null, so repeated calls do nothing more.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (AccuCardStackView != null)
            {
                AccuCardStackView.Dispose();
                AccuCardStackView = null;
            }

            if (CardTitleTop != null)
            {
                CardTitleTop.Dispose();
                CardTitleTop = null;
            }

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

            if (ProductDescription != null)
            {
                ProductDescription.Dispose();
                ProductDescription = null;
            }

            if (ProductImage != null)
            {
                ProductImage.Dispose();
                ProductImage = null;
            }

            if (TitleLable != null)
            {
                TitleLable.Dispose();
                TitleLable = null;
            }
        }
    }
}
