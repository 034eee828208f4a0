using Ralmevik.Core.Models;
using Ralmevik.Core.Tools;
using Ralmevik.Core.ViewModels.MyPool;
using Ralmevik.DTO;
using Xamarin.Essentials;

namespace Ralmevik.Core.ViewModels.Cells
{
    // The constructors and members the manage-pool screen calls: the screen's water-test cell,
    // and one device row per Bluetooth device.
    public partial class ManagePoolWaterTestCellViewModel
    {
        readonly ManagePoolViewModel _owner;
        readonly string _deviceName;
        readonly ManagePoolWaterTestStatus _status;
        readonly Permission _permission;
        int _devicesCount;

        public ManagePoolWaterTestCellViewModel(ManagePoolViewModel owner)
        {
            _owner = owner;
        }

        public ManagePoolWaterTestCellViewModel(ManagePoolViewModel owner, string deviceName, PoolProfile poolProfile, ManagePoolWaterTestStatus status, Permission permission, BleFramwork bleType)
            : this(owner)
        {
            _deviceName = deviceName;
            _status = status;
            _permission = permission;
            PoolNameText = poolProfile?.PoolName;
        }

        /// <summary>How many devices test this pool.</summary>
        public int DevicesCount
        {
            get => _devicesCount;
            set => SetProperty(ref _devicesCount, value);
        }

        /// <summary>
        /// The device's row: its name, what it needs next, and the action a tap takes (ask for
        /// the permission, or start a water test).
        /// </summary>
        public ManagePoolMenuCellViewModel CalcCommand => new ManagePoolMenuCellViewModel(_deviceName, () => StatusText, OnDeviceSelectedAsync);

        string StatusText => _status switch
        {
            ManagePoolWaterTestStatus.NeedsPermission => $"Needs {_permission} Permission",
            ManagePoolWaterTestStatus.PermissionDenied => $"{_permission} Permission Denied",
            ManagePoolWaterTestStatus.NeedsPlugInAndTurnOn => "Plug In and Turn On",
            ManagePoolWaterTestStatus.GetTestResults => "Get Test Results",
            _ => "Unknown"
        };

        async Task OnDeviceSelectedAsync()
        {
            if (_status == ManagePoolWaterTestStatus.NeedsPermission)
                await Permissions.RequestAsync<Permissions.LocationWhenInUse>();
            else if (_status == ManagePoolWaterTestStatus.GetTestResults)
                await _owner.StartWaterTestAsync();
        }

        /// <summary>The number in a score text, e.g. "85%" gives "85".</summary>
        static string waterScoreString1ToStringScore(string score)
        {
            var digits = new string((score ?? string.Empty).Where(c => char.IsDigit(c) || c == '.').ToArray());
            return digits.Length == 0 ? "0" : digits;
        }
    }
}
