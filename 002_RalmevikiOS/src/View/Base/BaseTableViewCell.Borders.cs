// What the shipping-method cells set on their base cell.
using Ralmevik.iOS.CustomControls;
using UIKit;

namespace Ralmevik.iOS.View.Base
{
    public partial class BaseTableViewCell
    {
        private UIView _topBorder;

        /// <summary>A one-point line along the top of the cell while true (off unless a cell turns it on).</summary>
        protected bool AddTopBorder
        {
            get => _topBorder != null && !_topBorder.Hidden;
            set
            {
                if (value && _topBorder == null)
                {
                    _topBorder = new UIView(new CoreGraphics.CGRect(0, 0, ContentView.Bounds.Width, 1)) { BackgroundColor = UIColor.LightGray, AutoresizingMask = UIViewAutoresizing.FlexibleWidth };
                    ContentView.AddSubview(_topBorder);
                }
                if (_topBorder != null)
                    _topBorder.Hidden = !value;
            }
        }

        /// <summary>What shows the tooltips of the cell's rows.</summary>
        public ITooltipService TooltipService { get; set; }
    }
}
