/*
 * Image loader target for a UIImageView: a loaded image goes through the base SetImage helper with
 * the animated flag, while an empty result sets the view's Image to null.
 */
using UIKit;
using CoreGraphics;
using Ralmevik.iOS.Views.Base;
using FFImageLoading.Helpers;

namespace Ralmevik.iOS.Services
{
    public class UIImageViewTarget : UIViewTarget<UIImageView>
    {
        public override void Set(IImageLoaderTask task, UIImage image, bool animated)
        {
            this.SetImage(image, animated);
        }

        public override void SetAsEmpty(IImageLoaderTask task)
        {
            this.ControlTarget.Image = null;
        }
    }
}
