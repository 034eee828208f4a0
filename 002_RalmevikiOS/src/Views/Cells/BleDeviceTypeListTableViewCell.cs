/*
 * A table cell for one BLE device type row. A device image, an image view named RadioButton and a
 * title label are connected as outlets. The binding hook has an empty body, so the class only
 * declares these outlets and releases them.
 */
using Foundation;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS;
using UIKit;
using CoreGraphics;
using static Ralmevik.SAL.Constants;
using Ralmevik.iOS.Constants;
using static Ralmevik.DTO.Product;
using MvvmCross.Commands;
using MvvmCross.Binding.BindingContext;
using Ralmevik.iOS.Views.Fragments.BLE;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("BleDeviceTypeListTableViewCell")]
    public class BleDeviceTypeListTableViewCell : BaseTableViewCell
    {
        protected override void ApplyBindings()
        {
        }

        [Outlet]
        UIImageView DeviceImage { get; set; }

        [Outlet]
        UIImageView RadioButton { get; set; }

        [Outlet]
        UILabel TitleLabel { get; set; }

        /// <summary>
        /// Disposes and nulls the three outlets, skipping any that are already null.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (DeviceImage != null)
            {
                DeviceImage.Dispose();
                DeviceImage = null;
            }

            if (RadioButton != null)
            {
                RadioButton.Dispose();
                RadioButton = null;
            }

            if (TitleLabel != null)
            {
                TitleLabel.Dispose();
                TitleLabel = null;
            }
        }
    }
}
