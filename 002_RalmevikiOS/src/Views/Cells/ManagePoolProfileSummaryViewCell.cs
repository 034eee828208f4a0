/*
 * Profile summary row. Setup colours the test-water button. When accessibility font sizes are on,
 * ApplyBindings removes the background image from the view tree and turns off the selection
 * highlight. The labels and the notification image are only declared here and released in
 * ReleaseDesignerOutlets.
 */
using Foundation;
using Ralmevik.Core.Intefaces.ViewModel.Services;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Util;
using Ralmevik.iOS.View.Base;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using UIKit;
using Ralmevik.Core.Tools.Constants;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("ManagePoolProfileSummaryViewCell")]
    public class ManagePoolProfileSummaryViewCell : BaseTableViewCell
    {
        protected override void Setup()
        {
            // ToPlatformColor converts the shared PeacockBlue constant into a UIColor for the
            // button's background.
            TestWaterButton.BackgroundColor = Colors.PeacockBlue.ToPlatformColor();
        }

        protected override void ApplyBindings()
        {
            var timeZoneService = Mvx.IoCProvider.Resolve<ITimeZoneDateService>();
            // When accessibility font sizes are off, the method returns here, so the background
            // image and the default selection style stay as they are.
            if (!DeviceHelper.IsAccessibilityFontEnabled()) return;
            // Removing the image from its superview takes it out of the view hierarchy and its
            // layout.
            BackgroundImage.RemoveFromSuperview();
            // Clearing the property means ReleaseDesignerOutlets later skips this outlet, because
            // its null check finds nothing to dispose.
            BackgroundImage = null;
            // In this mode the row draws no highlight when tapped.
            SelectionStyle = UITableViewCellSelectionStyle.None;
        }

        [Outlet]
        private UIImageView BackgroundImage { get; set; }

        [Outlet]
        private UILabel ManagePoolName { get; set; }

        [Outlet]
        private UIImageView NotificationImage { get; set; }

        [Outlet]
        private UILabel NotificationLabel { get; set; }

        [Outlet]
        private RoundedCornerButton TestWaterBtn { get; set; }

        [Outlet]
        private RoundedCornerButton TestWaterButton { get; set; }

        private void ReleaseDesignerOutlets()
        {
            if (BackgroundImage != null)
            {
                BackgroundImage.Dispose();
                BackgroundImage = null;
            }

            if (ManagePoolName != null)
            {
                ManagePoolName.Dispose();
                ManagePoolName = null;
            }

            if (NotificationImage != null)
            {
                NotificationImage.Dispose();
                NotificationImage = null;
            }

            if (NotificationLabel != null)
            {
                NotificationLabel.Dispose();
                NotificationLabel = null;
            }

            if (TestWaterBtn != null)
            {
                TestWaterBtn.Dispose();
                TestWaterBtn = null;
            }

            if (TestWaterButton != null)
            {
                TestWaterButton.Dispose();
                TestWaterButton = null;
            }
        }
    }
}
