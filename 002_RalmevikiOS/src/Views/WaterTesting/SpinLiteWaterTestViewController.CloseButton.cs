using UIKit;

namespace Ralmevik.iOS.Views.WaterTesting
{
    /// <summary>The close button the Spin Lite water-test screen hooks.</summary>
    public partial class SpinLiteWaterTestViewController
    {
        private readonly UIButton closeAndReturnUserData = new UIButton(UIButtonType.System);

        /// <summary>The close button goes on the left of the navigation bar of this full-screen modal.</summary>
        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);
            closeAndReturnUserData.SetTitle(Ralmevik.Core.Tools.Strings.Cancel, UIControlState.Normal);
            NavigationItem.LeftBarButtonItem = new UIBarButtonItem(closeAndReturnUserData);
        }
    }
}
