/*
 * Image loader target for a UIBarItem; as written, setting an image and clearing it both leave the
 * item unchanged.
 */
using UIKit;
namespace Ralmevik.iOS.Services
{
    public class UIBarItemTarget : UIViewTarget<UIBarItem>
    {
        public override void Set(IImageLoaderTask task, UIImage image, bool animated)
        {
        }

        public override void SetAsEmpty(IImageLoaderTask task)
        {
        }
    }
}
