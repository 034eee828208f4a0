/*
 * Table cell for a gift card whose only behaviour is on the card image. Tapping the image opens a
 * CardExpirationAlertView showing that image with the cell's expiration-date text. The balance,
 * issuer and expiration labels get no bindings here.
 */
using CoreGraphics;
using Foundation;
using Ralmevik.Core;
using Ralmevik.DTO.Helpers;
using Ralmevik.iOS.Controllers;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Controllers;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("GiftCardTableViewCell")]
    public class GiftCardTableViewCell : BaseTableViewCell
    {
        #region DesignerOutlets

        [Outlet]
        private UILabel Balance { get; set; }

        [Outlet]
        private UILabel CardIssuer { get; set; }

        [Outlet]
        private UILabel ExpirationDate { get; set; }

        [Outlet]
        private UIImageView Image { get; set; }

        [Outlet]
        private UIImageView IssuerImage { get; set; }

        #endregion DesignerOutlets

        static GiftCardTableViewCell() { }

        protected override void ApplyBindings()
        {
            // Each tap builds a new alert view, so nothing is kept between taps. Image.Image and
            // ExpirationDate.Text are read at tap time, so the alert shows what the cell displays
            // at that moment. UIImageView has user interaction off by default, so taps reach this
            // recognizer only once it is turned on.
            UITapGestureRecognizer tapImage = new UITapGestureRecognizer(() =>
            {
                CardExpirationAlertView cardImageView = new CardExpirationAlertView(); 
                cardImageView.SetImage(Image.Image, ExpirationDate.Text);
                cardImageView.Show();
            });

            Image.AddGestureRecognizer(tapImage);
        }

        #region DesignerOutlets
        void ReleaseDesignerOutlets()
        {
        }
        #endregion DesignerOutlets
    }
}
