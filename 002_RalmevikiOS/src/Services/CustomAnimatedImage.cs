using CoreAnimation;
using Foundation;
using CoreGraphics;
using CoreImage;
using UIKit;
using FFImageLoading;
using FFImageLoading.Work;

namespace Ralmevik.iOS.Services
{
    /// <summary>
    /// Represents an animated image
    /// </summary>
    /// <typeparam name="TNativeImageContainer">The 1st type parameter.</typeparam>
    internal class AnimatedImage<TNativeImageContainer> : IAnimatedImage<TNativeImageContainer>
    {
        /// <summary>
        /// Both members are write-only; values are stored as given, including null or any delay,
        /// with no checks.
        /// </summary>
        TNativeImageContainer _image;
        int _delay;

        /// <summary>
        /// Setter for image
        /// </summary>
        public TNativeImageContainer Image
        {
            set { _image = value; }
        }

        /// <summary>
        /// Sets the delay.
        /// </summary>
        /// <value>The delay.</value>
        public int Delay 
        {
            set { _delay = value; }
        }
   
    }

    /// <summary>
    /// Represents a decoded image a container for single images and animated images
    /// </summary>
    internal class DecodedImage<TNativeImageContainer> : IDecodedImage<TNativeImageContainer>
    {
        /// <summary>
        /// Nothing here ties IsAnimated to which of Image or AnimatedImages is set; callers must
        /// keep them consistent.
        /// </summary>
        bool _isAniamted;
        TNativeImageContainer _image;
        IAnimatedImage<TNativeImageContainer>[] _animatedImages;

        /// <summary>
        /// Indicates whether the image is animated or not
        /// </summary>
        public bool IsAnimated
        {
            set { _isAniamted = value; }
        }

        /// <summary>
        /// Sets the image.
        /// </summary>
        /// <value>The image.</value>
        public TNativeImageContainer Image
        {
            set { _image = value; }
        }

        /// <summary>
        /// Sets the animated images.
        /// </summary>
        /// <value>The animated images.</value>
        public IAnimatedImage<TNativeImageContainer>[] AnimatedImages
        {
            // The array reference is stored as is, so later changes to its elements show through
            // this object.
            set { _animatedImages = value; }
        }
    }
}
