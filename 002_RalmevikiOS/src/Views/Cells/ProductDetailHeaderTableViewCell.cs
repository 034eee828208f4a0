/*
 * Header of a product detail page. It shows a paged carousel of media, the product name and SKU,
 * left and right arrow buttons, and colour styling from ProductDetailHeaderCellViewModel.
 * ApplyBindings installs an MvxCollectionViewSource on the carousel and binds it to Options. The
 * view model's CurrentIndex scrolls the carousel through the CurrentIndex setter.
 * ImageSelectedCommand is bound twice, to MediaItemSelectedCommand and to TappedMediaItemCommand.
 * The view model's LeftArrowHidden and RightArrowHidden drive whether the arrows are shown.
 */
using Foundation;
using Ralmevik.Core;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.ViewModels.Cells;
using Ralmevik.iOS.Source.Collections;
using Ralmevik.iOS.Source;
using Ralmevik.iOS.Views.Base;
using UIKit;
using Ralmevik.iOS.Views.Collections;
using Ralmevik.iOS.Input;
using Ralmevik.DTO.Collections;
using Ralmevik.Core.ViewModels;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.Converters;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding.Views;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("ProductDetailHeaderTableViewCell")]
    public partial class ProductDetailHeaderTableViewCell : BaseCollectionTableViewCell
    {
        /// <summary>
        /// Reuse identifier for registering Nib and dequeuing the cell.
        /// </summary>
        public static readonly NSString Key = new NSString("ProductDetailHeaderTableViewCell");
        public static readonly UINib Nib;

        /// <summary>
        /// Loads the nib once for all instances.
        /// </summary>
        static ProductDetailHeaderTableViewCell()
        {
            Nib = UINib.FromName("ProductDetailHeaderTableViewCell", NSBundle.MainBundle);
        }

        #region Constructors

        protected override void Setup()
        {
            base.Setup();
            ImagesCollectionView.Layer.DisableFocusEffect();

            // AlwaysOriginal keeps the arrow images in their own colours instead of the button's
            // tint colour.
            LeftArrowButton.SetImage(UIImage.FromBundle("arrow-left-black").ImageWithRenderingMode(UIImageRenderingMode.AlwaysOriginal), UIControlState.Normal);
            RightArrowButton.SetImage(UIImage.FromBundle("arrow-right-black").ImageWithRenderingMode(UIImageRenderingMode.AlwaysOriginal), UIControlState.Normal);
        }

        #endregion
        #region Properties


        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            var set = this.CreateBindingSet<ProductDetailHeaderTableViewCell, ProductDetailHeaderCellViewModel>();

            // The source dequeues ImageCollectionViewCell by its Key.
            var source = new MvxCollectionViewSource(ImagesCollectionView, ImageCollectionViewCell.Key);
            ImagesCollectionView.Source = source;

            // The carousel is sized by its autoresizing mask rather than constraints, and paging
            // makes each swipe stop on a page boundary.
            ImagesCollectionView.TranslatesAutoresizingMaskIntoConstraints = true;
            ImagesCollectionView.PagingEnabled = true;

            // Options becomes the carousel's item list, and each option is drawn by
            // ImageCollectionViewCell.
            set.Bind(ImagesCollectionView).To(vm => vm.Options);
            set.Bind(this).For(v => v.MediaItemSelectedCommand).To(vm => vm.ImageSelectedCommand);
            // Bound by name to the write-only CurrentIndex. Example: the view model setting
            // CurrentIndex to 2 scrolls item 2 of section 0 to the left edge, without animation.
            set.Bind(this).For(nameof(CurrentIndex)).To(vm => vm.CurrentIndex);
            set.Bind(this).For(s => s.TappedMediaItemCommand).To(vm => vm.ImageSelectedCommand);
            // StringToColor turns the view model's colour values into colours for the separator
            // and the thumbnail background.
            set.Bind(SeparatorView).For(v => v.BackgroundColor).To(vm => vm.SeparatorColor).WithConversion<StringToColor>();
            set.Bind(Name).To(vm => vm.Name);
            set.Bind(Sku).To(vm => vm.Sku);
            set.Bind(ThumbnailContainer).For(v => v.BackgroundColor).To(vm => vm.BackgroundColor).WithConversion<StringToColor>();
            set.Bind(LeftArrowButton).For(v => v.Hidden).To(vm => vm.LeftArrowHidden);
            set.Bind(RightArrowButton).For(v => v.Hidden).To(vm => vm.RightArrowHidden);
            
            set.Apply();
            
            ImagesCollectionView.Layer.DisableFocusEffect();
            // The header media nib is registered on the carousel after Apply, then the data is
            // reloaded so the new registration is used.
            ImagesCollectionView.RegisterNibForCell(ImageCollectionViewCell.Nib, ImageCollectionViewCell.Key);
            ImagesCollectionView.ReloadData();
        }

        /// <summary>
        /// Write-only; scrolls the carousel to the item at this index in section 0 without
        /// animation. An index beyond the item count is not checked here.
        /// </summary>
        public int CurrentIndex
        {
            set
            {
                ImagesCollectionView.ScrollToItem(NSIndexPath.FromItemSection(value, 0), UICollectionViewScrollPosition.Left, false);
            }
        }
        #endregion

        /// <summary>
        /// ImageCollection is disposed with the other outlets but takes no bindings; the carousel
        /// is ImagesCollectionView.
        /// </summary>
        [Outlet]
        UICollectionView ImageCollection { get; set; }

        [Outlet]
        UICollectionView ImagesCollectionView { get; set; }

        [Outlet]
        UIButton LeftArrowButton { get; set; }

        [Outlet]
        UILabel Name { get; set; }

        [Outlet]
        UIButton RightArrowButton { get; set; }

        [Outlet]
        UILabel Sku { get; set; }

        [Outlet]
        UIView ThumbnailContainer { get; set; }

        /// <summary>
        /// Disposes each outlet that is still set and clears it, so repeated calls are harmless.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (ImageCollection != null)
            {
                ImageCollection.Dispose();
                ImageCollection = null;
            }

            if (ImagesCollectionView != null)
            {
                ImagesCollectionView.Dispose();
                ImagesCollectionView = null;
            }

            if (LeftArrowButton != null)
            {
                LeftArrowButton.Dispose();
                LeftArrowButton = null;
            }

            if (Name != null)
            {
                Name.Dispose();
                Name = null;
            }

            if (RightArrowButton != null)
            {
                RightArrowButton.Dispose();
                RightArrowButton = null;
            }

            if (Sku != null)
            {
                Sku.Dispose();
                Sku = null;
            }

            if (ThumbnailContainer != null)
            {
                ThumbnailContainer.Dispose();
                ThumbnailContainer = null;
            }
        }
    }

}
