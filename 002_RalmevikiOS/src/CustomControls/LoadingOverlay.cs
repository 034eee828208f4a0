using CoreGraphics;
using UIKit;
using Foundation;
using System;

namespace Ralmevik.iOS.CustomControls
{
    /// <summary>
    /// Black overlay at 0.75 alpha with a centered spinner and a single-line label beneath it.
    /// </summary>
    public class LoadingOverlay : UIView
    {
        private UIActivityIndicatorView activitySpinner;
        private UILabel loadingLabel;

        public string LoadingText { set => loadingLabel.Text = value; }
        public bool IsHidden { get; }

        public LoadingOverlay(CGRect frame)
            : base(frame)
        {
            // configurable bits
            BackgroundColor = UIColor.Black;
            Alpha = 0.75f;
            AutoresizingMask = UIViewAutoresizing.All;

            // derive the center x and y
            nfloat centerX = Frame.Width / 2;
            // The center is taken from the frame passed in, and the autoresizing masks keep the
            // children placed as it resizes.
            nfloat centerY = Frame.Height / 2;

            // create the activity spinner, center it horizontally and put it 20 points above center y
            activitySpinner = new UIActivityIndicatorView(UIActivityIndicatorViewStyle.WhiteLarge);
            // The spinner's size comes from its style, and its bottom sits 20 points above the
            // vertical center.
            activitySpinner.Frame = new CGRect(
                centerX - (activitySpinner.Frame.Width / 2), 
                centerY - activitySpinner.Frame.Height -20, 
                activitySpinner.Frame.Width, 
                activitySpinner.Frame.Height);
            activitySpinner.AutoresizingMask = UIViewAutoresizing.All;
            AddSubview(activitySpinner);
            activitySpinner.StartAnimating();

            var labelFrame = CGRect.Empty;
            labelFrame.X = 10f;
            // The label sits 5 points below the spinner, inset 10 points on each side and 18
            // points high; a 320-wide overlay gives a 300-wide label.
            labelFrame.Y = activitySpinner.Frame.Bottom + 5f;
            labelFrame.Width = Frame.Width - (labelFrame.X * 2f);
            labelFrame.Height = 18f;

            // create and configure the "Loading Data" label
            loadingLabel = new UILabel(labelFrame) {
                BackgroundColor = UIColor.Clear,
                TextColor = UIColor.White,
                ShadowColor = UIColor.White
            };

            AddSubview(loadingLabel);
        }

        /// <summary>
        ///  Fades out the control and then removes it from the super view
        /// </summary>
        public void Hide()
        {
            UIView.Animate(
                0.5, // duration
                () => { Alpha = 0; },
                () => { RemoveFromSuperview(); }
            );
        }

        public void Show()
        {
            // This only fades the alpha back; the caller must add the view to a superview, which
            // Hide removes.
            UIView.Animate(
                0.5, // duration
                () => { Alpha = 0.75f; }
            );

        }
    }
}
