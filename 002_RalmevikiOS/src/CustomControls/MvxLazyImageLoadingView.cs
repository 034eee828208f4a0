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

        /// <summary>When set, the image sits on a white ground (product pictures with clear edges).</summary>
        public bool UpdateBackgroundColor
        {
            set => BackgroundColor = value ? UIColor.White : null;
        }

        /// <summary>The rounding of the image's corners, which clip it.</summary>
        public float CornerRadius
        {
            get => (float)Layer.CornerRadius;
            set
            {
                Layer.CornerRadius = value;
                ClipsToBounds = true;
            }
        }

        #region Methods        

        void ReleaseDesignerOutlets()
        {
        }

        #endregion      
    }
}
