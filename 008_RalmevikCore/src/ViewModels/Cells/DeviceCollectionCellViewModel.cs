/*
 * Drives one device tile in a list: name, type, image, connection text, a water-test button and
 * progress state fed through the IAccuBlueStatusHandler and IMark2TestStatusHandler callbacks.
 * Both constructors funnel into Initialize, which builds the water-test command, fills the display
 * properties and then calls RefreshResultStatus to set the new-test caption from the device's
 * stored test date. OnStatusChanged, OnProgressUpdate and OnTestFailure update both the display
 * properties and fields of the held Device. ChangeStatus turns a status string into display text
 * and button state.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using BigEndianCoder = Ralmevik.Core.Tools.Extensions.BigEndianTools;
using Ralmevik.Core.Interfaces;
using MvvmCross;
using MvvmCross.Commands;
using Ralmevik.DTO;
using Plugin.Fingerprint;
using Ralmevik.Core.Tools.Extensions;

namespace Ralmevik.Core.ViewModels.Cells
{
    public partial class DeviceCollectionCellViewModel : BaseCellViewModel, IAccuBlueStatusHandler, IMark2TestStatusHandler
    {
        private Device _device;
        private IMvxAsyncCommand _waterTestCommand;
        private string _waterTestButtonText;
        private bool _waterTestButtonVisibilty;
        private string _imageSource;
        private string deviceName;
        private string _deviceTypeName;
        private bool _isDeviceTypeNameVisible = true;
        private string _connectionStatus;
        private bool _isNewTestAvailable = true;
        /// <summary>
        /// This default caption and the true default of _isNewTestAvailable stay in place for any
        /// device whose type code is not the Mark2 one, because RefreshResultStatus only changes
        /// them for that type.
        /// </summary>
        private string _newTestText = "Tap to start a new test";
        private IAccuBlueService _bleService;
        private Func<Device, Task> _onTestWaterClick;
        private Color _connectionStatusTextColor;
        private bool _connectionStatusTextVisibility = true;
        /// <summary>
        /// Read by ChangeStatus: when true, the low die reading, out-of-range and
        /// unrecognised-status branches leave the water-test button untouched.
        /// </summary>
        private bool _isOnlyDevice = false;

        public Device Device { get => _device; set => RaiseAndSetIfChanged(ref _device, value); }
        public IMvxAsyncCommand WaterTestCommand { get => _waterTestCommand; }
        public string WaterTestButtonText { get => _waterTestButtonText; set => RaiseAndSetIfChanged(ref _waterTestButtonText, value); }
        public bool WaterTestButtonVisibility { get => _waterTestButtonVisibilty; set => RaiseAndSetIfChanged(ref _waterTestButtonVisibilty, value); }
        public string ImageSource { get => _imageSource; set => RaiseAndSetIfChanged(ref _imageSource, value); }
        public string DeviceName { get => deviceName; set => RaiseAndSetIfChanged(ref deviceName, value); }
        public string DeviceTypeName { get => _deviceTypeName; set => RaiseAndSetIfChanged(ref _deviceTypeName, value); }
        public bool IsDeviceTypeNameVisible { get => _isDeviceTypeNameVisible; set => RaiseAndSetIfChanged(ref _isDeviceTypeNameVisible, value); }
        public string ConnectionStatus { get => _connectionStatus; set => RaiseAndSetIfChanged(ref _connectionStatus, value); }
        public bool IsNewTestAvailable { get => _isNewTestAvailable; set => RaiseAndSetIfChanged(ref _isNewTestAvailable, value); }
        public string NewTestText { get => _newTestText; set => RaiseAndSetIfChanged(ref _newTestText, value); }
        public Color ConnectionStatusTextColor { get => _connectionStatusTextColor; set => RaiseAndSetIfChanged(ref _connectionStatusTextColor, value); }
        public bool ConnectionStatusTextVisibility { get => _connectionStatusTextVisibility; set => RaiseAndSetIfChanged(ref _connectionStatusTextVisibility, value); }
        public bool IsOnlyDevice { get => _isOnlyDevice; set => RaiseAndSetIfChanged(ref _isOnlyDevice, value); }


        /// <summary>
        /// For a tile without a Device: _device stays null, so the water-test command hands null to
        /// the callback unless Device is assigned later, and RefreshResultStatus leaves the default
        /// caption.
        /// </summary>
        public DeviceCollectionCellViewModel(string deviceTypeName, string deviceName, string connectionStatus, string image, Func<Device, Task> onTestWaterClick, Color backgroundColor, bool isOnlyDevice = false)
        {
            _onTestWaterClick = onTestWaterClick;
            if (backgroundColor != null)
                RowBackgroundColor = backgroundColor;
            Initialize(deviceTypeName, deviceName, connectionStatus, image, onTestWaterClick, backgroundColor,isOnlyDevice);
        }

        /// <summary>
        /// Shows device.Name with an empty type name and image; device must be non-null because its
        /// Name is read here.
        /// </summary>
        public DeviceCollectionCellViewModel(Device device, string connectionStatus, Func<Device, Task> onTestWaterClick, IAccuBlueService bleService, Color backgroundColor, bool isOnlyDevice = false)
        {
            _onTestWaterClick = onTestWaterClick;
            _device = device;
            _bleService = bleService;
            if (backgroundColor != null)
                RowBackgroundColor = backgroundColor;
            Initialize("", device.Name, connectionStatus, "", onTestWaterClick, backgroundColor, isOnlyDevice);
        }

        private void Initialize(string deviceType, string deviceName, string connectionStatus, string image, Func<Device, Task> onTestWaterClick, Color backgroundColor, bool isOnlyDevice)
        {
            // The lambda reads the _device field when it runs rather than capturing an argument,
            // so assigning Device later changes what the callback receives.
            _waterTestCommand = new MvxAsyncCommand(async () =>
            {
                await onTestWaterClick(_device);
            });
            DeviceTypeName = deviceType;
            DeviceName = deviceName;
            ConnectionStatus = connectionStatus;
            ImageSource = image;
            IsOnlyDevice = isOnlyDevice;

            // Runs last because it reads _device, which both constructors set before calling
            // Initialize.
            RefreshResultStatus();
        }

        private void RefreshResultStatus()
        {
            // Compares type codes case-insensitively by upper-casing both sides; with no device
            // the left side is null, the comparison is false and nothing changes.
            if (_device?.DeviceTypeCode.ToUpper() == Mark2TestResult.DEVICE_TYPE_CODE.ToUpper())
            {
                // A stored water-test date counts as a finished test: the caption shows the result
                // of BigEndianCoder.CheckTriggerEventPassed for the device's trigger event, and
                // the new-test prompt is turned off.
                if (!string.IsNullOrEmpty(_device.WaterTestDate))
                {
                    NewTestText = $"Test completed in {BigEndianCoder.CheckTriggerEventPassed(((int)_device?.TriggerEvent))}";
                    IsNewTestAvailable = false;
                }
                else
                {
                    NewTestText = $"No test available on {_device.WaterTestDate}";
                    // Without a stored date, the tile offers a new test again.
                    IsNewTestAvailable = true;
                }
            }
        }
        /// <summary>
        /// Branches use string equality, are checked in order and the first match wins. Connected
        /// and Calibrating both display "Connected", Waiting changes nothing, and Disconnected
        /// keeps the raw text and shows the button without changing its caption.
        /// </summary>
        private void ChangeStatus(string connectionStatus)
        {
            if (connectionStatus == ConnectionStatusEnum.Disconnected.GetDescription())
            {
                ConnectionStatus = connectionStatus;
                WaterTestButtonVisibility = true;
            }
            else if (connectionStatus == ConnectionStatusEnum.Connecting.GetDescription())
            {
                ConnectionStatus = "Connecting";
            }
            else if (connectionStatus == ConnectionStatusEnum.Connected.GetDescription())
            {
                ConnectionStatus = "Connected";
            }
            else if (connectionStatus == ConnectionStatusEnum.Calibrating.GetDescription())
            {
                ConnectionStatus = "Connected";
            }
            else if (connectionStatus == ConnectionStatusEnum.Waiting.GetDescription())
            {
            }
            else if (connectionStatus == AccuBlueConstants.PAYLOAD_RECEIVED)
            {
                ConnectionStatus = "Payload received";
            }
            else if (connectionStatus == AccuBlueConstants.UNABLE_TO_GET_SAMPLING_STATUS)
            {
                // This is the only branch that writes to the device, so it needs a cell built with
                // a Device; the raw constant is kept as LastSamplingStatus while the tile shows a
                // different message.
                _device.LastSamplingStatus = connectionStatus;
                ConnectionStatus = "Die reading low";
                if (!_isOnlyDevice)
                {
                    WaterTestButtonVisibility = true;
                    WaterTestButtonText = "Proceed to Testing";
                }
            }
            else if (connectionStatus == AccuBlueConstants.SAMPLING_STATUS_UNLOCKED)
            {
                ConnectionStatus = "Die reading low";
                if (!_isOnlyDevice)
                {
                    WaterTestButtonText = "Proceed to Testing";
                    WaterTestButtonVisibility = true;
                }
            }
            else if (connectionStatus == AccuBlueConstants.SAMPLING_COMPLETE)
            {
                // Completed sampling, and the locked status below, always show the button as
                // "Disconnect device", regardless of _isOnlyDevice.
                ConnectionStatus = "Device sampling complete";

                WaterTestButtonText = "Disconnect device";
                WaterTestButtonVisibility = true;
            }
            else if (connectionStatus == AccuBlueConstants.SAMPLING_IN_PROGRESS)
            {
                ConnectionStatus = "Sampling in progress";
            }
            else if (connectionStatus == AccuBlueConstants.OUT_OF_RANGE)
            {
                ConnectionStatus = "Device out of range";
                if (!_isOnlyDevice)
                {
                    WaterTestButtonText = "Start Testing";
                    WaterTestButtonVisibility = true;
                }
            }
            else if (connectionStatus == AccuBlueConstants.SAMPLING_STATUS_LOCKED)
            {
                ConnectionStatus = "Sampling status locked";

                WaterTestButtonText = "Disconnect device";
                WaterTestButtonVisibility = true;
            }
            else
            {
                // Any unrecognised string is shown verbatim, and unless this is the only device
                // the button offers "Proceed to Testing".
                ConnectionStatus = connectionStatus;
                if (!_isOnlyDevice)
                {
                    WaterTestButtonText = "Proceed to Testing";
                    WaterTestButtonVisibility = true;
                }
            }
        }

        /// <summary>
        /// Every handled status reads or writes _device, so this callback needs a cell built with a
        /// Device; statuses not listed here are ignored.
        /// </summary>
        public void OnStatusChanged(AccuBlueServiceStatus status)
        {
            if (status == AccuBlueServiceStatus.Disconnected)
            {
                // Stamps the local time of the disconnect and stores the numeric enum value, which
                // the PayloadSent branch checks below.
                _device.LastConnectionTime = DateTime.Now;
                _device.LastConnectionMessage = ConnectionStatusEnum.Disconnected.GetDescription();
                _device.DeviceConnectionStatus = (int)ConnectionStatusEnum.Disconnected;
                SpinnerVisible = false;
                ProgressMessage = "";
                ShowMark2ConnectingText = false;
            }
            else if (status == AccuBlueServiceStatus.Connected)
            {
                ShowMark2ConnectingText = false;
                ProgressMessage = ConnectionStatusEnum.Connected.GetDescription();
                // Stores the literal "Connected" as the message, while the other branches store
                // enum descriptions.
                _device.LastConnectionMessage = "Connected";
            }
            else if (status == AccuBlueServiceStatus.Calibrating)
            {
                _device.LastConnectionMessage = ConnectionStatusEnum.Calibrating.GetDescription();
                ProgressMessage = ConnectionStatusEnum.Calibrating.GetDescription();
                ShowMark2ConnectingText = true;
            }
            else if (status == AccuBlueServiceStatus.Calibrated)
            {
                _device.IsCalibrated = true;
                SpinnerVisible = true;
                ProgressMessage = ConnectionStatusEnum.Starting.GetDescription();
                _device.LastConnectionMessage = ConnectionStatusEnum.Starting.GetDescription();
            }
            else if (status == AccuBlueServiceStatus.PayloadSent)
            {
                // A PayloadSent after a Disconnected status is ignored; nothing in this method
                // resets DeviceConnectionStatus, so later PayloadSent events stay ignored until
                // something else changes it.
                if (_device.DeviceConnectionStatus != (int)ConnectionStatusEnum.Disconnected)
                {
                    _device.LastConnectionMessage = ConnectionStatusEnum.Waiting.GetDescription();
                    ProgressMessage = ConnectionStatusEnum.Waiting.GetDescription();
                    // Hides the connection text while the Mark2 connecting text is shown.
                    ConnectionStatusTextVisibility = false;
                    ShowMark2ConnectingText = true;
                }
            }
        }

        public void OnProgressUpdate(double progress)
        {
            // Any progress report hides the connecting text; for example, an update of 0.4 sets
            // Progress to 0.4 and clears the connecting prompt.
            ShowMark2ConnectingText = false;
            Progress = progress;
        }

        public void OnTestFailure(AccuBlueError error)
        {
            // Saves the device through the IDatabaseBackup registered with MvvmCross before the
            // error is examined, so fields changed by earlier status callbacks are stored whatever
            // the error.
            Mvx.IoCProvider.Resolve<IDatabaseBackup>().UpdateDevice(_device);
            switch (error)
            {
                case AccuBlueError.PayloadTransferError:
                    break;
                case AccuBlueError.PayloadSendTimeout:
                    break;
                case AccuBlueError.CannotEncodePayload:
                    break;
                case AccuBlueError.CannotPairWithDevice:
                    break;
                case AccuBlueError.CannotConnectToDevice:
                    // Only a failed connection changes what the tile shows; every other error
                    // falls through without effect.
                    ConnectionStatus = ConnectionStatusEnum.Disconnected.GetDescription();
                    break;
                case AccuBlueError.PayLoadToSmall:
                    break;
                default:
                    break;
            }
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);
        }

        public void OnCalibrationError(bool isTestNotCompleteException)
        {

        }
    }
}
