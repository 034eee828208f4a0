using System.Drawing;
using Humanizer;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Extensions;

namespace Ralmevik.Core.ViewModels.Cells
{
    // The device cell's row colour, connection progress, spinner and result callbacks.
    public partial class DeviceCollectionCellViewModel
    {
        private bool _spinnerVisible;
        private bool _showMark2ConnectingText;
        private string _progressMessage;
        private double _progress;

        public Color RowBackgroundColor { get; set; }
        public bool SpinnerVisible { get => _spinnerVisible; set => RaiseAndSetIfChanged(ref _spinnerVisible, value); }
        public bool ShowMark2ConnectingText { get => _showMark2ConnectingText; set => RaiseAndSetIfChanged(ref _showMark2ConnectingText, value); }
        public string ProgressMessage { get => _progressMessage; set => RaiseAndSetIfChanged(ref _progressMessage, value); }
        public double Progress { get => _progress; set => RaiseAndSetIfChanged(ref _progress, value); }

        /// <summary>Results are not the cell's: they stay queued for the test screens.</summary>
        public bool OnResultsReceived(AccuBlueResult result) => false;

        /// <summary>A test is ready on the tester: the cell's test text is read again.</summary>
        public Task OnTestAvailable()
        {
            RefreshResultStatus();
            return Task.CompletedTask;
        }
    }

    /// <summary>A device's connection states as its cell names them.</summary>
    public enum ConnectionStatusEnum
    {
        [EnumDescription("Disconnected")] Disconnected,
        [EnumDescription("Connecting")] Connecting,
        [EnumDescription("Connected")] Connected,
        [EnumDescription("Calibrating")] Calibrating,
        [EnumDescription("Waiting")] Waiting,
        [EnumDescription("Starting")] Starting,
    }

    /// <summary>The sampling states an AccuBlue tester reports.</summary>
    public static class AccuBlueConstants
    {
        public const string PAYLOAD_RECEIVED = "payload_received";
        public const string UNABLE_TO_GET_SAMPLING_STATUS = "unable_to_get_sampling_status";
        public const string SAMPLING_STATUS_UNLOCKED = "sampling_status_unlocked";
        public const string SAMPLING_STATUS_LOCKED = "sampling_status_locked";
        public const string SAMPLING_COMPLETE = "sampling_complete";
        public const string SAMPLING_IN_PROGRESS = "sampling_in_progress";
        public const string OUT_OF_RANGE = "out_of_range";
    }

    /// <summary>A Mark2 tester's result.</summary>
    public static class Mark2TestResult
    {
        public const string DEVICE_TYPE_CODE = "MARK2";
    }
}

namespace Ralmevik.Core.Tools.Extensions
{
    /// <summary>Reads the values a tester sends.</summary>
    public static class BigEndianTools
    {
        /// <summary>The time the trigger event (in seconds) stands for, as text: "5 minutes".</summary>
        public static string CheckTriggerEventPassed(int triggerEvent) => TimeSpan.FromSeconds(triggerEvent).Humanize();
    }
}

namespace Ralmevik.Core.Interfaces
{
    /// <summary>Keeps a device's record after a change.</summary>
    public interface IDatabaseBackup
    {
        void UpdateDevice(Device device);
    }
}

namespace Ralmevik.Core.Services
{
    /// <summary>Keeps a device's record through the device service.</summary>
    public class DatabaseBackupService : IDatabaseBackup
    {
        public void UpdateDevice(Device device) =>
            ((Task)Mvx.IoCProvider.Resolve<IDevicesService>().UpdateDeviceAsync(device)).FireAndForget();
    }
}
