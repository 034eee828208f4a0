/*
 * Draws a five-slot star rating from Value. Each assignment rebuilds the subviews with full stars
 * for the whole part, one half star for any fraction, and grey stars for the slots that remain.
 * Slots are 22 points apart, and each star is 20 points square at y = -5. The images are loaded
 * from the bundle.
 */
using UIKit;

namespace Ralmevik.iOS.CustomControls
{
    using System;
    using CoreGraphics;
    using Foundation;
    using System.ComponentModel;

    [Register("ReviewStars"), DesignTimeVisible(true)]
    public class ReviewStars : UIView
    {
        private double _value;
        public double Value
        {
            set
            {
                _value = value;
                AddStars();
            }
        }
        
        public ReviewStars ()
        {
            Setup();
        }

        public ReviewStars (NSCoder coder) : base (coder)
        {
            Setup();
        }

        public ReviewStars (CGRect frame) : base (frame)
        {
            Setup();
        }

        protected ReviewStars (NSObjectFlag t) : base (t)
        {

        }

        protected internal ReviewStars(IntPtr handle) : base(handle)
        {

        }
        
        private void Setup()
        {
        }

        private const float _starWidth = 20;
        private const float _starWidthPlusPadding = 22;

        private void AddStars()
        {
            // Clears the previous stars so that repeated Value sets don't stack images.
            Subviews.ForEach(x => x.RemoveFromSuperview());

            // Floor keeps the whole part, so 3.7 gives 3 full stars at x = 0, 22 and 44.
            var stars = Convert.ToInt32(Math.Floor(_value));
            var startWidth = _starWidthPlusPadding;

            for (var x = 0; x < stars; ++x)
            {
                var startPosition = x * startWidth;
                var star = new UIImageView(new CGRect(startPosition, -5, _starWidth, _starWidth));
                star.Image = UIImage.FromBundle("Star");
                AddSubview(star.ScaleAndResizeImage(new CGSize(26.0f, 26.0f)));
            }

            // The fraction decides the half star: 3.7 % 1 ≈ 0.7, and any fraction above zero, even
            // 0.1, shows a half.
            var remainder = _value % 1;
            var greyStart = stars;

            if(remainder > 0)
            {
                var startPosition = stars * startWidth;
                // For 3.7 the half star goes in slot 3, shifted 3 points right: x = 66 + 3 = 69.
                var star = new UIImageView(new CGRect(startPosition + 3, -5, _starWidth, _starWidth));
                star.Image = UIImage.FromBundle("HalfStar");
                AddSubview(star.ScaleAndResizeImage(new CGSize(26.0f, 26.0f)));
                greyStart = stars + 1;
            }

            // Grey stars fill the slots up to index 4. For 3.7 that is one star at x = 88; whole
            // values of 5 or more draw none.
            for (var x = greyStart; x < 5; ++x)
            {
                var startPosition = x * startWidth;
                var star = new UIImageView(new CGRect(startPosition, -5, _starWidth, _starWidth));
                star.Image = UIImage.FromBundle("GreyStar");
                AddSubview(star.ScaleAndResizeImage(new CGSize(26.0f, 26.0f)));
            }
        }
    }
}
