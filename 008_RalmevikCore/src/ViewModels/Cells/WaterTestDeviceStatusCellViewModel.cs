/*
 * Status row for a water-test device, showing a name, a BLE device name, an image and a connection
 * state. The constructor fills every bound value once from its arguments. The two name fields
 * share an H4-based style, while the status uses a bold size-16 style and a color picked by the
 * connection flag. All properties stay settable afterwards, each through SetProperty.
 */
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels;
using MvvmCross.Commands;
using System;
using System.Drawing;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class WaterTestDeviceStatusCellViewModel : BaseCellViewModel
    {
        public WaterTestDeviceStatusCellViewModel(string deviceName, string deviceImage, string bleDeviceName, BleFramwork bleFramwork, bool bleStatus)
        {
            // H4 drives both name styles: it is converted to a TextStyleEnum for the style part
            // and cast to int for the size part, so the size is H4's underlying enum value.
            TextStyle textStyle = TextStyle.H4;
            DeviceNameTitle = deviceName;
            TextStyleEnum textStyleEnum = LesUtils.ConvertTextStyleToTextStyleEnum(textStyle);
            // Both name labels use the theme's default label color.
            DeviceNameColor = Theme.DefaultLabelColor;

            // A null, empty or whitespace BLE name falls back to a fixed placeholder text.
            BleDeviceNameTitle = string.IsNullOrWhiteSpace(bleDeviceName) ? "שם המכשיר" : bleDeviceName;
            BleDeviceNameColor = Theme.DefaultLabelColor;
            BleDeviceNameEnumWithSize = new Tuple<TextStyleEnum, int>(textStyleEnum, (int)textStyle);

            DeviceNameEnumWithSize = new Tuple<TextStyleEnum, int>(textStyleEnum, (int)textStyle);

            DeviceImageName = deviceImage;

            // For example, bleStatus false gives "Disconnected" with the not-connected color, and
            // true gives "Connected" with the connected color.
            StatusTitle = bleStatus == false ? "Disconnected" : "Connected";
            StatusColor = bleStatus == true ? Theme.BleConnectedColor : Theme.BleNotConnectedColor;
            // The status style does not follow textStyle; it is fixed at Bold, size 16.
            StatusEnumWithSize = new Tuple<TextStyleEnum, int>(TextStyleEnum.Bold, 16);
        }

        private string _deviceNameTitle;
        public string DeviceNameTitle { get => _deviceNameTitle; set => SetProperty(ref _deviceNameTitle, value); }

        private Color _deviceNameColor;
        public Color DeviceNameColor
        {
            get => _deviceNameColor;
            set => SetProperty(ref _deviceNameColor, value);
        }

        private Tuple<TextStyleEnum, int> _deviceNameEnumWithSize;
        public Tuple<TextStyleEnum, int> DeviceNameEnumWithSize { get => _deviceNameEnumWithSize; set => SetProperty(ref _deviceNameEnumWithSize, value); }
        private string _bleDeviceNameTitle;
        public string BleDeviceNameTitle { get => _bleDeviceNameTitle; set => SetProperty(ref _bleDeviceNameTitle, value); }

        private Color _bleDeviceNameColor;
        public Color BleDeviceNameColor
        {
            get => _bleDeviceNameColor;
            set => SetProperty(ref _bleDeviceNameColor, value);
        }

        private Tuple<TextStyleEnum, int> _bleDeviceNameEnumWithSize;
        public Tuple<TextStyleEnum, int> BleDeviceNameEnumWithSize { get => _bleDeviceNameEnumWithSize; set => SetProperty(ref _bleDeviceNameEnumWithSize, value); }

        private string _deviceImageName;
        public string DeviceImageName { get => _deviceImageName; set => SetProperty(ref _deviceImageName, value); }

        private string _statusTitle;
        public string StatusTitle { get => _statusTitle; set => SetProperty(ref _statusTitle, value); }

        private Color _statusColor;
        public Color StatusColor { get => _statusColor; set => SetProperty(ref _statusColor, value); }

        private Tuple<TextStyleEnum, int> _statusEnumWithSize;
        public Tuple<TextStyleEnum, int> StatusEnumWithSize { get => _statusEnumWithSize; set => SetProperty(ref _statusEnumWithSize, value); }
    }
}
