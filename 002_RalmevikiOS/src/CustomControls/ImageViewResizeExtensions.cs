using CoreGraphics;
using UIKit;

namespace Ralmevik.iOS.CustomControls
{
    /// <summary>The view helpers the review stars call.</summary>
    public static class ImageViewResizeExtensions
    {
        /// <summary>Scales the view's image to the size and gives the view back.</summary>
        public static UIImageView ScaleAndResizeImage(this UIImageView imageView, CGSize size)
        {
            imageView.Image = imageView.Image?.Scale(size);
            return imageView;
        }

        /// <summary>Runs the action on each of the views, in order.</summary>
        public static void ForEach(this UIView[] views, System.Action<UIView> action)
        {
            foreach (var view in views)
                action(view);
        }
    }
}
