/*
 * Styles a card-shaped table cell with a chevron image. It binds nothing, and its label outlet is
 * only touched in ReleaseDesignerOutlets.
 */
using Foundation;
using Ralmevik.iOS.View.Base;
using UIKit;
using Ralmevik.Core.Tools.Constants;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("ManagePoolBasicTableViewCell")]
    public class ManagePoolBasicTableViewCell : BaseTableViewCell
    {
        protected override void Setup()
        {
            // Unlike the other Setup overrides in these cells, this one runs the base class's
            // Setup first and then applies its own styling.
            base.Setup();
            // The chevron is loaded from the app bundle image named ChevronLarge-Close and tinted
            // gray.
            CheveronImageView.Image = UIImage.FromBundle("ChevronLarge-Close");
            CheveronImageView.TintColor = UIColor.Gray;
            // A 1-point white border and a 6-point corner radius give the card its outline.
            CardView.Layer.BorderWidth = 1;
            CardView.Layer.BorderColor = UIColor.White.CGColor;
            CardView.Layer.CornerRadius = 6;
            CardView.Layer.MasksToBounds = true;
            CardView.Layer.ShadowOpacity = 0.5f;
            CardView.Layer.ShadowColor = UIColor.Black.CGColor;
            CardView.Layer.ShadowOffset = new CoreGraphics.CGSize(1, 1);
        }

        protected override void ApplyBindings()
        {
        }

        [Outlet]
        private UIView CardView { get; set; }

        [Outlet]
        private UIImageView CheveronImageView { get; set; }

        [Outlet]
        private UILabel ItemLabel { get; set; }

        private void ReleaseDesignerOutlets()
        {
            if (CardView != null)
            {
                CardView.Dispose();
                CardView = null;
            }

            if (CheveronImageView != null)
            {
                CheveronImageView.Dispose();
                CheveronImageView = null;
            }

            if (ItemLabel != null)
            {
                ItemLabel.Dispose();
                ItemLabel = null;
            }
        }
    }
}
