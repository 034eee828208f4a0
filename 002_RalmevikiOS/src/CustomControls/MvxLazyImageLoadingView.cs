using CoreGraphics;
using Foundation;
using UIKit;

namespace Ralmevik.iOS.CustomControls
{
    /// <summary>
    /// Registered for storyboard use; it adds nothing beyond BindableImageLoadingView.
    /// </summary>
    [Register ("MvxLazyImageLoadingView")]
    public class MvxLazyImageLoadingView : BindableImageLoadingView
    {
        #region Contructors

        public MvxLazyImageLoadingView() : base(){}

        public MvxLazyImageLoadingView (System.IntPtr handle) : base (handle){}

        public MvxLazyImageLoadingView(CGRect frame) : base(frame){}

        #endregion
        #region Methods        

        void ReleaseDesignerOutlets()
        {
        }

        #endregion      
    }
}
