using Ralmevik.Core.Routing.Presentation;
using Ralmevik.Core.Tools;

namespace Ralmevik.Core.ViewModels.MyPool
{
    // The device-detail screen's navigation, device calls and buttons.
    public partial class DeviceDetailViewModel
    {
        DeviceStore _deviceStore;

        public DeviceDetailViewModel(IAggregatedServices services) : base(services) { }

        /// <summary>The screen's navigation: back to the device list, or this page closed.</summary>
        new DeviceDetailNavigation NavigationService => new DeviceDetailNavigation(base.NavigationService, this);

        /// <summary>The device calls of the screen, through Core's device service.</summary>
        DeviceStore ApiService => _deviceStore ??= new DeviceStore(Mvx.IoCProvider.Resolve<IDevicesService>());

        DeviceStore DevicesService => ApiService;

        /// <summary>The buttons of the screen, under the names its view binds.</summary>
        public IMvxAsyncCommand CancelCommand => CancelButtonCommand;

        public IMvxAsyncCommand SaveNewPool => SaveButtonCommand;

        /// <summary>Leaving the screen closes its modal.</summary>
        public IMvxAsyncCommand DismissModalCommand => new MvxAsyncCommand(() => base.NavigationService.Close(this));

        /// <summary>Opens the help page at the given address.</summary>
        public IMvxAsyncCommand<string> PopDownModalCommand => new MvxAsyncCommand<string>(url => Microsoft.Maui.ApplicationModel.Browser.OpenAsync(url));

        /// <summary>A device is sent only with a make.</summary>
        Task<bool> ValidateRequest(Device device) => Task.FromResult(!string.IsNullOrWhiteSpace(device.MakeModel));

        public class DeviceDetailNavigation
        {
            readonly IMvxNavigationService _navigationService;
            readonly IMvxViewModel _viewModel;

            public DeviceDetailNavigation(IMvxNavigationService navigationService, IMvxViewModel viewModel)
            {
                _navigationService = navigationService;
                _viewModel = viewModel;
            }

            /// <summary>Pops back to the pool's device list.</summary>
            public Task<bool> UnWindToDevicePage() =>
                _navigationService.ChangePresentation(new PopToViewModelPresentationHint(typeof(PoolDetailViewModel)));

            public void ClosePage() => _navigationService.Close(_viewModel);
        }

        public class DeviceStore
        {
            readonly IDevicesService _devicesService;

            public DeviceStore(IDevicesService devicesService) => _devicesService = devicesService;

            public Task<Device> CreateDevice(Device device) => _devicesService.SaveDeviceAsync(device);

            public Task<Device> UpdateDevice(int deviceId, Device device)
            {
                device.DeviceId = deviceId;
                return _devicesService.UpdateDeviceAsync(device);
            }

            /// <summary>Marks the stored device active.</summary>
            public async Task<Device> ActivateDevice(int deviceId)
            {
                var device = (await _devicesService.GetDeviceListAsync()).FirstOrDefault(d => d.DeviceId == deviceId);
                if (device == null)
                    return null;
                device.Active = "1";
                return await _devicesService.UpdateDeviceAsync(device);
            }

            /// <summary>Loads the device list again.</summary>
            public void InitializeDevices() => ((Task)_devicesService.GetDeviceListAsync()).FireAndForget();

            public Task<List<Device>> GetDevices() => _devicesService.GetDeviceListAsync();
        }
    }
}
