// What WaterTestSummaryViewController calls.
namespace Ralmevik.iOS.WaterTesting
{
    public partial class WaterTestSummaryViewController
    {
        /// <summary>
        /// Back to the tab bar: closes the modal navigation controller the water test runs in.
        /// </summary>
        private void GoToTabBar()
        {
            (NavigationController ?? (UIKit.UIViewController)this).DismissViewController(true, null);
        }
    }
}

namespace Ralmevik.iOS.TabBar
{
    /// <summary>Tells the tab bar which tab (by index) to select.</summary>
    public class SelectedTabMessage : MvvmCross.Plugin.Messenger.MvxMessage
    {
        public int TabIndex { get; }

        public SelectedTabMessage(object sender, int tabIndex) : base(sender)
        {
            TabIndex = tabIndex;
        }
    }
}
