/*
 * A table cell with banner, border, image and title outlets, with binding left to
 * BaseTableViewCell.
 */
using Foundation;
using UIKit;
using CoreGraphics;
using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("RedeemMainTableViewCell")]
  
    public class RedeemMainTableViewCell : BaseTableViewCell
    {
        static RedeemMainTableViewCell()
        {
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();
        }

        [Outlet]
        private UIView BannerView { get; set; }

        [Outlet]
        private UIView BorderView { get; set; }

        /// <summary>
        /// This outlet is declared as a plain UIImageView.
        /// </summary>
        [Outlet]
        private UIImageView MvxImageView { get; set; }

        [Outlet]
        private UILabel TitleLabel { get; set; }

        private void ReleaseDesignerOutlets()
        {
        }
    }
}
