// Stand-in for FFImageLoading.Work (image scale types and the loaded-image shapes the iOS app's
// own image targets name), written from the app's callers.
namespace FFImageLoading.Work
{
    public static class ImageViewHelper
    {
        public enum ScaleType
        {
            FitCenter,
            CenterCrop,
            FitXY,
        }
    }

    /// <summary>One frame of an animated image.</summary>
    public interface IAnimatedImage<TNativeImageContainer>
    {
        TNativeImageContainer Image { set; }
        int Delay { set; }
    }

    /// <summary>A decoded image: one image, or the frames of an animated one.</summary>
    public interface IDecodedImage<TNativeImageContainer>
    {
        bool IsAnimated { set; }
        TNativeImageContainer Image { set; }
        IAnimatedImage<TNativeImageContainer>[] AnimatedImages { set; }
    }
}

namespace FFImageLoading.Helpers
{
    internal static class NamespaceMarker
    {
    }
}

namespace FFImageLoading.Cirrious
{
    internal static class NamespaceMarker
    {
    }
}
