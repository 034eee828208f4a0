/*
 * Image loader target for a UIButton: a loaded image goes through the base SetImage helper with
 * the caller's animated flag, and an empty result clears the button image.
 */
using UIKit;
using CoreGraphics;
using FFImageLoading.Helpers;

namespace Ralmevik.iOS.Services
{
    public class UIButtonTarget : UIViewTarget<UIButton>
    {
        public override void Set(IImageLoaderTask task, UIImage image, bool animated)
        {
            this.SetImage(image, animated);
        }

        public override void SetAsEmpty(IImageLoaderTask task)
        {
            // Only the Normal state is cleared; images set for other control states stay.
            this.ControlTarget.SetImage(null, UIControlState.Normal);
        }
    }
}
