using UIKit;

namespace Ralmevik.iOS.CustomControls
{
    /// <summary>The navigation bar item that shows the app's logo.</summary>
    public class LogoBarButtonItem : UIBarButtonItem
    {
        public LogoBarButtonItem()
            : base(UIImage.FromBundle("logo"), UIBarButtonItemStyle.Plain, null)
        {
            Enabled = false;
        }
    }
}
