// The other half of BaseTableViewCell (its constructors and the separator outlet its layouts
// connect).
using System;
using Foundation;
using UIKit;

namespace Ralmevik.iOS.View.Base
{
    public partial class BaseTableViewCell
    {
        public BaseTableViewCell()
        {
        }

        public BaseTableViewCell(IntPtr handle) : base(handle)
        {
        }

        [Outlet]
        UIView SeparatorContainer { get; set; }

        /// <summary>Gives the cell a soft shadow below it (the card look).</summary>
        protected void AddDropShadow()
        {
            Layer.ShadowColor = UIColor.Black.CGColor;
            Layer.ShadowOpacity = 0.15f;
            Layer.ShadowRadius = 4;
            Layer.ShadowOffset = new CoreGraphics.CGSize(0, 2);
            Layer.MasksToBounds = false;
        }
    }
}
