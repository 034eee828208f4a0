/*
 * Shows one reward in a collection cell: a title, an expiration subtitle, a disclaimer, a reward
 * image loaded from a path, and a barcode shown both as a drawn image and as text. ApplyBindings
 * ties each outlet to a property of RewardBarcodeDetailCellViewModel in one binding set. While the
 * view model reports loading, a loading overlay and spinner appear.
 */
using Foundation;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using Ralmevik.Core.ViewModels.Cells;
using UIKit;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Views.Base;
using Ralmevik.iOS.Views.ViewModels;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("RewardBarcodeDetailCollectionViewCell")]
    public class RewardBarcodeDetailCollectionViewCell : BaseCollectionViewCell
    {
        static RewardBarcodeDetailCollectionViewCell()
        {
        }

        protected override void ApplyBindings()
        {
            // The set is typed to this cell and RewardBarcodeDetailCellViewModel, and none of the
            // bindings below take effect until Apply runs at the end.
            var set = this.CreateBindingSet<RewardBarcodeDetailCollectionViewCell, RewardBarcodeDetailCellViewModel>();
            set.Bind(TitleLabel).To(vm => vm.Title);
            set.Bind(ExpirationLabel).To(vm => vm.SubTitle);
            set.Bind(DisclaimerLabel).To(vm => vm.DisclaimerText);
            set.Bind(RewardImageView).For(v => v.ImageUrl).To(vm => vm.ImagePath);
            // BarcodeValue feeds both the image, through the custom binding named by
            // BindingNames.Barcode, and the label below, so the text always matches the drawn
            // barcode. Only the image's visibility follows IsBarcodeVisible.
            set.Bind(BarcodeImageView).For(BindingNames.Barcode).To(vm => vm.BarcodeValue);
            set.Bind(BarcodeImageView).For(v => v.BindVisible()).To(vm => vm.IsBarcodeVisible);
            set.Bind(BarcodeLabel).To(vm => vm.BarcodeValue);
            // The overlay and the spinner both follow LoadingVisible, so they show and hide
            // together.
            set.Bind(LoadingView).For(v => v.BindVisible()).To(vm => vm.LoadingVisible);
            set.Bind(LoadingSpinner).For(v => v.BindVisible()).To(vm => vm.LoadingVisible);
            set.Apply();
        }

        #region PrepareForReuse
        public override void PrepareForReuse()
        {
        }
        #endregion

        [Outlet]
        private UIImageView BarcodeImageView { get; set; }

        [Outlet]
        private UILabel BarcodeLabel { get; set; }

        [Outlet]
        private UILabel DisclaimerLabel { get; set; }

        [Outlet]
        private UILabel ExpirationLabel { get; set; }

        [Outlet]
        private UIActivityIndicatorView LoadingSpinner { get; set; }

        [Outlet]
        private UIView LoadingView { get; set; }

        [Outlet]
        private MvxLazyImageLoadingView RewardImageView { get; set; }

        [Outlet]
        private UILabel TitleLabel { get; set; }

        #region Dispose
        private void ReleaseDesignerOutlets()
        {
        }
        #endregion
    }
}
