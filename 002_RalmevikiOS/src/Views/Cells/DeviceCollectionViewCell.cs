/*
 * Collection cell for one device, with outlets for connection status, device name, device type, an
 * image, a main view, a test-available label and a test button. Setup and ApplyBindings only call
 * the base class, so these views show whatever the nib or other code gives them.
 */
using Foundation;
using Ralmevik.Core.ViewModel.TestKit;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Views.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Register exposes the class to the Objective-C runtime under its C# name, which is how a nib
    /// that names this class finds it.
    /// </summary>
    [Register(nameof(DeviceCollectionViewCell))]
    public class DeviceCollectionViewCell : BaseCollectionViewCell
    {
        protected override void Setup()
        {
            base.Setup();
        }

        /// <summary>
        /// No binding set is created here, so none of the outlets below follow the view model.
        /// </summary>
        protected override void ApplyBindings()
        {
            base.ApplyBindings();
        }

        [Outlet]
        UILabel ConnectionStatus { get; set; }

        [Outlet]
        UILabel DeviceNameLabel { get; set; }

        [Outlet]
        UILabel DeviceTypeName { get; set; }

        [Outlet]
        UIImageView ImageView { get; set; }

        [Outlet]
        UIView MainView { get; set; }

        [Outlet]
        UILabel TestAvaliableLabel { get; set; }

        [Outlet]
        SmallRoundedCornerButton TestWaterButton { get; set; }

        /// <summary>
        /// Nulling each outlet after Dispose means a later call skips it instead of disposing the
        /// same view twice.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (ConnectionStatus != null)
            {
                ConnectionStatus.Dispose();
                ConnectionStatus = null;
            }

            if (DeviceNameLabel != null)
            {
                DeviceNameLabel.Dispose();
                DeviceNameLabel = null;
            }

            if (DeviceTypeName != null)
            {
                DeviceTypeName.Dispose();
                DeviceTypeName = null;
            }

            if (ImageView != null)
            {
                ImageView.Dispose();
                ImageView = null;
            }

            if (MainView != null)
            {
                MainView.Dispose();
                MainView = null;
            }

            if (TestAvaliableLabel != null)
            {
                TestAvaliableLabel.Dispose();
                TestAvaliableLabel = null;
            }

            if (TestWaterButton != null)
            {
                TestWaterButton.Dispose();
                TestWaterButton = null;
            }
        }
    }
}
