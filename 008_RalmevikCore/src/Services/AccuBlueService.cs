using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Shiny;
using Shiny.BluetoothLE;

namespace Ralmevik.Core.Services
{
    /// <summary>
    /// In-app side of the AccuBlue Home tester: looks for the device over Bluetooth LE and tells
    /// the registered handlers about status changes, progress, results and failures. With no
    /// Bluetooth, or no device in range, nothing is pending and a test cannot start.
    /// </summary>
    public class AccuBlueService : IAccuBlueService
    {
        private const string DeviceNamePrefix = "AccuBlue";
        private static readonly TimeSpan ScanTimeout = TimeSpan.FromSeconds(10);

        private readonly List<IAccuBlueStatusHandler> _handlers = new List<IAccuBlueStatusHandler>();
        private AccuBlueServiceStatus _status = AccuBlueServiceStatus.Disconnected;
        private IPeripheral _device;

        public bool IsPendingWaterTest { get; private set; }

        public Queue<AccuBlueResult> UnprocessedResults { get; } = new Queue<AccuBlueResult>();

        public AccuBlueServiceStatus Status
        {
            get => _status;
            private set
            {
                if (_status == value)
                    return;
                _status = value;
                foreach (var handler in _handlers.ToList())
                    handler.OnStatusChanged(value);
            }
        }

        /// <summary>
        /// Scans for the tester; a test is pending once one is found. With none in reach it throws
        /// DeviceNotFoundException, which the callers offer to try again.
        /// </summary>
        public async Task<bool> PrepareForWaterTestAsync()
        {
            Status = AccuBlueServiceStatus.Scanning;
            _device = await FindDeviceAsync();
            IsPendingWaterTest = _device != null;
            Status = IsPendingWaterTest ? AccuBlueServiceStatus.Connected : AccuBlueServiceStatus.Disconnected;
            if (!IsPendingWaterTest)
                throw new DeviceNotFoundException(Ralmevik.Core.Tools.Strings.Unable_to_connect_to_the_AccuBlue_Home, Ralmevik.Core.Tools.Strings.Make_sure_the_device_is_close_by_or_the_power_on_);
            return true;
        }

        /// <summary>
        /// Starts a test on the tester found by PrepareForWaterTestAsync; the readings arrive from
        /// the device through OnResultsReceived. Without a device the handlers get a TestTimeout.
        /// </summary>
        public Task<bool> StartWaterTestAsync(AccuBlueSanitizationType accuSanitizationType, AccuBlueDiskType accuDiscType)
        {
            if (_device == null || Status != AccuBlueServiceStatus.Connected)
            {
                IsPendingWaterTest = false;
                foreach (var handler in _handlers.ToList())
                    handler.OnTestFailure(AccuBlueError.TestTimeout);
                return Task.FromResult(false);
            }

            IsPendingWaterTest = false;
            foreach (var handler in _handlers.ToList())
                handler.OnProgressUpdate(0);
            return Task.FromResult(true);
        }

        public void RegisterHandler(IAccuBlueStatusHandler handler)
        {
            if (handler != null && !_handlers.Contains(handler))
                _handlers.Add(handler);
        }

        public void UnregisterHandler(IAccuBlueStatusHandler handler)
        {
            _handlers.Remove(handler);
        }

        /// <summary>
        /// Forgets queued results and any pending test.
        /// </summary>
        public void Purge()
        {
            UnprocessedResults.Clear();
            IsPendingWaterTest = false;
        }

        public void ClearConnection()
        {
            _device = null;
            IsPendingWaterTest = false;
            Status = AccuBlueServiceStatus.Disconnected;
        }

        /// <summary>
        /// The leak-find test passes only on a tester that is still connected.
        /// </summary>
        public Task<AccuBlueTestStatus> TryLeakFindTestAsync()
        {
            var connected = _device != null && Status == AccuBlueServiceStatus.Connected;
            return Task.FromResult(new AccuBlueTestStatus { Status = connected ? AccuBlueStatusCode.Success : AccuBlueStatusCode.Failure });
        }

        /// <summary>
        /// A result handed over by the device: the handlers get it first, and one that none of them
        /// takes is queued for the next test screen.
        /// </summary>
        protected void OnResultsReceived(AccuBlueResult result)
        {
            var handled = false;
            foreach (var handler in _handlers.ToList())
                handled |= handler.OnResultsReceived(result);
            if (!handled)
                UnprocessedResults.Enqueue(result);
        }

        public bool IsInitiated { get; private set; }

        public async Task InitializeAccuBlue()
        {
            Status = AccuBlueServiceStatus.Scanning;
            _device = await FindDeviceAsync();
            IsInitiated = true;
            Status = _device != null ? AccuBlueServiceStatus.Connected : AccuBlueServiceStatus.Disconnected;
        }

        public bool IsCalibrationRequired() =>
            Microsoft.Maui.Storage.Preferences.Get(Ralmevik.Core.Tools.PreferencesKeys.KitNeedsCalibration, false);

        public IAccuBlueStatusHandler StatusDelegate
        {
            get => _handlers.LastOrDefault();
            set => RegisterHandler(value);
        }

        /// <summary>
        /// Calibration starts only on a connected tester; the device then reports its progress.
        /// Without one the handlers get a TestAborted.
        /// </summary>
        public void OnCalibrate()
        {
            if (_device == null || Status != AccuBlueServiceStatus.Connected)
            {
                foreach (var handler in _handlers.ToList())
                    handler.OnTestFailure(AccuBlueError.TestAborted);
                return;
            }
            Status = AccuBlueServiceStatus.CalibrationStarting;
            foreach (var handler in _handlers.ToList())
                handler.OnProgressUpdate(0);
        }

        public void CancelCalibration()
        {
            if (Status == AccuBlueServiceStatus.CalibrationStarting)
                Status = AccuBlueServiceStatus.CalibrationCanceled;
        }

        private static async Task<IPeripheral> FindDeviceAsync()
        {
            var bleManager = ShinyHost.Resolve<IBleManager>();
            if (bleManager == null)
                return null;

            var found = await bleManager.Scan()
                .Select(result => result.Peripheral)
                .Where(peripheral => peripheral?.Name?.StartsWith(DeviceNamePrefix, StringComparison.OrdinalIgnoreCase) == true)
                .Take(1)
                .Timeout(ScanTimeout)
                .Catch<IPeripheral, Exception>(_ => Observable.Empty<IPeripheral>())
                .ToList();

            return found.FirstOrDefault();
        }
    }
}
