using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// The alert a gift card row opens on an image tap: the card's image with its expiration text,
    /// over the key window until tapped away.
    /// </summary>
    public class CardExpirationAlertView : UIView
    {
        readonly UIImageView _imageView = new UIImageView();
        readonly UILabel _expirationLabel = new UILabel();

        public CardExpirationAlertView()
        {
            BackgroundColor = UIColor.White;
            AddSubview(_imageView);
            AddSubview(_expirationLabel);
            AddGestureRecognizer(new UITapGestureRecognizer(RemoveFromSuperview));
        }

        public void SetImage(UIImage image, string expirationText)
        {
            _imageView.Image = image;
            _expirationLabel.Text = expirationText;
        }

        public void Show()
        {
            var window = UIApplication.SharedApplication?.KeyWindow;
            if (window == null)
                return;
            Frame = window.Bounds;
            window.AddSubview(this);
        }
    }
}
