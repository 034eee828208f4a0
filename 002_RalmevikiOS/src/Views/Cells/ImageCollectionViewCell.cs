/*
 * Collection view cell that shows one image loaded from a URL. ApplyBindings passes the view
 * model's ImageUrl to the MvxLazyImageLoadingView outlet, which does the loading. IndicatorView
 * gets no binding or code here.
 */
using Ralmevik.Core;
using Ralmevik.iOS.CustomControls;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Platforms.Ios.Views;
using MvvmCross.Plugin.Color.Platforms.Ios;
using UIKit;
using Foundation;
using Ralmevik.iOS.View.Base;
using MvvmCross.Binding.BindingContext;
using Ralmevik.iOS.Views.Base;
using MvvmCross.Base;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("ImageCollectionViewCell")]
    public partial class ImageCollectionViewCell : BaseCollectionViewCell
    {
        #region DesignerOutlets

        [Outlet]
        private MvxLazyImageLoadingView Image { get; set; }

        [Outlet]
        private UIView IndicatorView { get; set; }

        #endregion DesignerOutlets

        static ImageCollectionViewCell() { }

        protected override void Setup()
        {
        }

        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<ImageCollectionViewCell, Ralmevik.Core.ViewModels.Cells.ImageCollectionViewCellViewModel>();
            // Each change to the bound URL goes straight to the image view, so a reused cell shows
            // the image for its new view model's URL.
            set.Bind(Image).For(v => v.ImageUrl).To(vm => vm.ImageUrl);
            set.Apply();
        }

        #region DesignerOutlets
        void ReleaseDesignerOutlets()
        {
        }
        #endregion DesignerOutlets
    }
}
