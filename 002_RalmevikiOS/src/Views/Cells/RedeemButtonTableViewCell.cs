/*
 * A table cell holding one nib-connected label, with binding left to BaseTableViewCell.
 */
using Foundation;
using UIKit;
using CoreGraphics;

using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("RedeemButtonTableViewCell")]
    public class RedeemButtonTableViewCell : BaseTableViewCell
    {
        static RedeemButtonTableViewCell()
        {
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();
        }

        /// <summary>
        /// Because this outlet is named TextLabel, it hides the inherited UITableViewCell.TextLabel
        /// inside this class.
        /// </summary>
        [Outlet]
        private UILabel TextLabel { get; set; }

        private void ReleaseDesignerOutlets()
        {
        }
    }
}
