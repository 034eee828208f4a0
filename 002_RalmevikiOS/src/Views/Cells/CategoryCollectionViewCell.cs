/*
 * Shows one category tile: a title label and a lazily loaded image, both bound to
 * CategoryCellViewModel. Setup first configures the image view, and ApplyBindings then links the
 * title text and the image URL to the view model.
 */
using Ralmevik.Core;
using Ralmevik.DTO;
using Ralmevik.iOS.CustomControls;
using Foundation;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("CategoryCollectionViewCell")]
    public class CategoryCollectionViewCell : Ralmevik.iOS.Views.Base.BaseCollectionViewCell
    {
        static CategoryCollectionViewCell() { }
        /// <summary>
        /// FitCenter scales the whole image to fit inside the view, keeping its aspect ratio and
        /// centring it. DownsampleToViewSize decodes the image at the view's size rather than at
        /// full resolution, which keeps memory use down for large source images.
        /// </summary>
        protected override void Setup()
        {
            this.DetailImage.ContentFit = FFImageLoading.Work.ImageViewHelper.ScaleType.FitCenter;
            this.DetailImage.DownsampleToViewSize = true;
        }
        protected override void ApplyBindings()
        {
            // Naming Text explicitly targets the same property a plain label binding would use by
            // default.
            var set = this.CreateBindingSet<CategoryCollectionViewCell, Ralmevik.Core.ViewModels.Cells.CategoryCellViewModel>();
            set.Bind(TitleLabel).For(v => v.Text).To(vm => vm.Title);
            set.Bind(DetailImage).For(v => v.ImageUrl).To(vm => vm.ImageSource);
            set.Apply();
        }
        #region private properties


        [global::Foundation.Outlet]
        [global::Foundation.Connect("CategoryLeadingConstraint")]
        private global::UIKit.NSLayoutConstraint CategoryLeadingConstraint { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("CategoryTrailingConstraint")]
        private global::UIKit.NSLayoutConstraint CategoryTrailingConstraint { get; set; }


        [global::Foundation.Outlet]
        [global::Foundation.Connect("CategoryView")]
        private global::UIKit.UIView CategoryView { get; set; }


        /// <summary>
        /// An FFImageLoading-based view, which is why ContentFit and DownsampleToViewSize are
        /// available on it.
        /// </summary>
        [global::Foundation.Outlet]
        [global::Foundation.Connect("DetailImage")]
        private Ralmevik.iOS.CustomControls.MvxLazyImageLoadingView DetailImage { get; set; }

        [global::Foundation.Outlet]
        [global::Foundation.Connect("TitleLabel")]
        private global::UIKit.UILabel TitleLabel { get; set; }
        private void ReleaseDesignerOutlets()
        {
        }
        #endregion

    }
}
