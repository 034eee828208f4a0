/*
 * Specializes the generic image loader task to UIImage for both image types, for any class-typed
 * view.
 */
using Ralmevik.Core.Interfaces.Services;
using UIKit;

namespace Ralmevik.iOS.Services
{
    public class PlatformImageLoaderTask<TImageView> : ImageLoaderTask<UIImage, UIImage, TImageView> where TImageView : class
    {
	}
}
