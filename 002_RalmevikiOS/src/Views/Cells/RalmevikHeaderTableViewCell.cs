/*
 * Header cell whose container view gets a light gray drop shadow in Setup. ApplyBindings binds
 * nothing, and the message label is only disposed in ReleaseDesignerOutlets.
 */
using Foundation;
using Ralmevik.iOS.View.Base;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("RalmevikHeaderTableViewCell")]
    public class RalmevikHeaderTableViewCell : BaseTableViewCell
    {
        protected override void Setup()
        {
            // The same shadow as the water-test card: 0.93 gray, fully opaque, offset 3 points
            // down with a 1-point radius.
            Container.Layer.ShadowColor = UIColor.FromRGBA(0.93f, 0.93f, 0.93f, 1).CGColor;
            Container.Layer.ShadowOpacity = 1;
            Container.Layer.ShadowOffset = new CoreGraphics.CGSize(0, 3);
            Container.Layer.ShadowRadius = 1;
        }

        protected override void ApplyBindings()
        {
        }

        [Outlet]
        private UIView Container { get; set; }

        [Outlet]
        private UILabel Message { get; set; }

        private void ReleaseDesignerOutlets()
        {
            if (Container != null)
            {
                Container.Dispose();
                Container = null;
            }

            if (Message != null)
            {
                Message.Dispose();
                Message = null;
            }
        }
    }
}
