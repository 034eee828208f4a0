/*
 * Table cell for one water test input method. It shows a device name, a translated status and a
 * matching image, and a tap anywhere on it runs NavigationCommand. Setup rounds the inner view's
 * corners and whitens the cell. ApplyBindings targets WaterTestInputMethodViewModel, where the
 * single ResourceKey feeds two bindings: the status text, through a translation converter, and the
 * image, through an image converter.
 */
using Prisatix.MAUI.Abstractions;
using Foundation;
using Ralmevik.Core.ViewModel.DeviceConnection;
using Ralmevik.Core.ViewModel.WaterTest;
using Ralmevik.iOS.Extensions;
using Ralmevik.iOS.Resources;
using Ralmevik.iOS.Views.Base;
using UIKit;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("WaterTestDeviceStatusTableViewCell")]
    public class WaterTestDeviceStatusTableViewCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        #region Static Methods

        /// <summary>
        /// Runs once, the first time the type is used, and only writes a debug trace.
        /// </summary>
        static WaterTestDeviceStatusTableViewCell()
        {
            System.Diagnostics.Debug.WriteLine("WaterTestDeviceStatusTableViewCell registered");
        }

        #endregion

        #region Protected Methods

        protected override void Setup()
        {
            base.Setup();

            // Only the inner view is rounded, to 8 points, while the cell itself gets a square
            // white background.
            RoundedCornerView.Layer.CornerRadius = 8;
            BackgroundColor = UIColor.White;
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            var set = CreateBindingSet<WaterTestDeviceStatusTableViewCell, WaterTestInputMethodViewModel>();

            set.Bind(this).For(b => b.BindTapGesture()).To(vm => vm.NavigationCommand);
            set.Bind(BleDeviceName).For(v => v.Text).To(vm => vm.DisplayText);
            set.Bind(DeviceName).For(v => v.Text);
            // TranslateStringValueConverter turns ResourceKey into the status text, so the key
            // itself is never shown.
            set.Bind(DeviceStatus).For(v => v.Text).To(vm => vm.ResourceKey).WithConversion(new TranslateStringValueConverter());
            // The same ResourceKey picks the image. The bundled test strip image is passed to the
            // converter as its parameter, and the converter decides how to use it.
            set.Bind(DeviceImage)
                .For("Image").To(vm => vm.ResourceKey)
                .WithConversion(new InputMethodImageValueConverter(), UIImage.FromBundle(ImageNames.TestStrip));

            set.Apply();
        }

        #endregion

        #region Private Methods
        void ReleaseDesignerOutlets()
        {
            if(BleDeviceName != null)
            {
                BleDeviceName.Dispose();
                BleDeviceName = null;
            }
            if(DeviceImage != null)
            {
                DeviceImage.Dispose();
                DeviceImage = null;
            }
            if(DeviceName != null)
            {
                DeviceName.Dispose();
                DeviceName = null;
            }
            if(DeviceStatus != null)
            {
                DeviceStatus.Dispose();
                DeviceStatus = null;
            }
            if(RootView != null)
            {
                RootView.Dispose();
                RootView = null;
            }
            if(RoundedCornerView != null)
            {
                RoundedCornerView.Dispose();
                RoundedCornerView = null;
            }
        }
        [Outlet]
        UIView RoundedCornerView {get;set;}
        [Outlet]
        UIView RootView {get;set;}
        [Outlet]
        UILabel DeviceStatus {get;set;}
        [Outlet]
        UILabel DeviceName {get;set;}
        [Outlet]
        UIImageView DeviceImage {get;set;}
        [Outlet]
        UILabel BleDeviceName {get;set;}
        #endregion
    }
}
