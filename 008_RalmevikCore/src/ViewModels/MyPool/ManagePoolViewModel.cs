using Acr.UserDialogs;
using Ralmevik.Core.Models;
using Ralmevik.Core.ViewModels.WaterTesting.AccuBlue;

namespace Ralmevik.Core.ViewModels.MyPool;

/// <summary>
/// Screen for one pool profile: water-test status, connected devices with their permission state,
/// and menu cells for settings, history, notifications and removal.
/// </summary>
public class ManagePoolViewModel : PreAccuBlueWaterTestViewModel
{
    List<PoolProfile> _poolProfiles;
    PoolProfile _poolProfile;
    ManagePoolProfileSummaryCellViewModel _poolProfilesSummary;
    ManagePoolWaterTestCellViewModel _managePoolWaterTest;
    BaseCellViewModel _testYourWaterCell;
    BaseCellViewModel _myPoolHistoryCell;
    BaseCellViewModel _notificationsAccountItemCellViewModel;
    RemoveProfileImageCellViewModel _removePoolItemCell;
    BaseCellViewModel _poolProfileCell;
    BaseCellViewModel _poolSettingsCell;
    BaseCellViewModel _devicesCell;
    string _anchorButtonTitle;
    IMvxAsyncCommand _editCommand;
    IMvxAsyncCommand _anchorButtonCommand;
    List<BaseCellViewModel> devices = new List<BaseCellViewModel>();
    BleFramwork bleType;



    public string AnchorButtonTitle
    {
        set
        {
            _anchorButtonTitle = value;
            RaisePropertyChanged();
        }
    }

    /// <summary>
    /// Both this command and AnchorButtonCommand open the same edit screen; each is created once on
    /// first access.
    /// </summary>
    public IMvxAsyncCommand EditCommand => _editCommand ??= new MvxAsyncCommand(async () =>
         {
             await NavService.Navigate<EditPoolProfileDetailViewModel>();
         });


    /// <summary>
    /// The cancel button shows only when a specific pool was passed in, not when the first pool is
    /// shown by default.
    /// </summary>
    public bool CancelButtonVisible => Parameters?.PoolProfile != null;

    public IMvxAsyncCommand AnchorButtonCommand => _anchorButtonCommand ??= new MvxAsyncCommand(async () =>
        {
            await NavService.Navigate<EditPoolProfileDetailViewModel>();
        });

    public override async void ViewAppearing()
    {
        base.ViewAppearing();

        // Feature flags from the home content decide which menu cells are visible; "waterTest"
        // being off only renames the history cell.
        var home = await RalsaTec.BusinessLayer.Repositories.HomeContentRepository.GetContentAsync(true);
        if (RalsaTec.BusinessLayer.Repositories.HomeContentRepository.CheckIfFeatureIsEnabled(home, "waterTest", FeatureActions.enable) is false)
        {
            _myPoolHistoryCell.Title = "Past Readings";
        }

        var poolDevices = new List<Device>();
        var isLoggedIn = await IsLoggedIn();
        if (isLoggedIn)
        {
            _poolProfiles = await PoolProfileRepository.GetPoolProfileListAsync(-1, true, true);
            // With no pool passed in, the first profile is used, so at least one profile must
            // exist when logged in.
            _poolProfile = Parameters.PoolProfile ?? _poolProfiles[0];
            Title = _poolProfile.Name;
            // A pool with no tests gets an empty WaterTest so the status and expiration texts
            // below still have an object to read.
            WaterTest = _poolProfile.WaterTests?.FirstOrDefault() ?? new WaterTest();
            if (!string.IsNullOrWhiteSpace(_poolProfile.PoolSelectedDeviceId))
            {
                var selectedDevice = Utils.DecodePoolDeviceId(_poolProfile.PoolSelectedDeviceId);
                var guid = selectedDevice.GroupFromat;
                // Devices are gathered from every profile whose decoded device id shares the
                // selected pool's GroupFromat, so pools on one device group show the same list.
                poolDevices = _poolProfiles
                    .Where(c => !string.IsNullOrWhiteSpace(c.PoolSelectedDeviceId))
                    .Select(c => c.PoolSelectedDeviceId.PoolDeviceIdToDevice())
                    .Where(c => c.GroupFromat == guid)
                    .ToList();
                poolDevices.ForEach(c =>
                {
                    // Each device takes the name of the first profile with the same device id;
                    // AccuBlue devices also show their chamber, e.g. id "A1" with chamber "2"
                    // displays "A1 2".
                    c.Name = _poolProfiles.Find(p => p.PoolSelectedDeviceId == c.PoolSelectedDeviceId)?.Name;
                    var display = c.Id;
                    if (c.InstrumentType == InstrumentType.Accublue)
                    {
                        display += " " + c.Chamber;
                    }
                    c.Display = display;
                });
                poolDevices = poolDevices.OrderBy(c => c.SortDate).ToList();
            }

            var poolStatus = PoolStatusHelper.GetPoolStatus(WaterTest, _poolProfile, _dropDownOptions, c => new WeatherCode(c));
            // The results button needs at least one device and is hidden when this screen was
            // reached from the results screen.
            _poolProfilesSummary.ResultsButtonVisible = !Parameters.CameFromResults && poolDevices.Count > 0;
            _poolProfilesSummary.ResultsText = poolStatus;
            _poolProfilesSummary.ResultsExpirationText = WaterTest.GetResultsExpirationText();
            // "Test Your Pool" is offered only when no device is linked.
            _testYourWaterCell.ButtonVisible = poolDevices.Count == 0;
            _removePoolItemCell.SetButtonVisible(Parameters.PoolProfile != null);
            _poolProfileCell.ButtonVisible = RalsaTec.BusinessLayer.Repositories.HomeContentRepository.CheckIfFeatureIsEnabled(home, "poolprofile", FeatureActions.enable);
            _poolSettingsCell.ButtonVisible = RalsaTec.BusinessLayer.Repositories.HomeContentRepository.CheckIfFeatureIsEnabled(home, "referencedata", FeatureActions.enable);
            _notificationsAccountItemCellViewModel.ButtonVisible = RalsaTec.BusinessLayer.Repositories.HomeContentRepository.CheckIfFeatureIsEnabled(home, "notifications", FeatureActions.enable);
            _devicesCell.DevicesCount = poolDevices.Count;
            _managePoolWaterTest.DevicesCount = poolDevices.Count;
        }
        var account = await AccountRepository.GetUserAccountAsync();
        // An existing account shows "Login"; otherwise the anchor offers to create one.
        AnchorButtonTitle = account != null ? "Login" : "Create Account";
        RaiseAllPropertiesChanged();
        // The device list is rebuilt on every appearance, so earlier cells never remain.
        devices.Clear();
        var machines = await PoolProfileRepository.GetBluetoothMachinesAsync();
        // Bluetooth cells are built only for devices on the current platform whose "InstrumentType
        // Id" matches a known machine name.
        if (machines != null && Platform.OperatingSystem != DevicePlatform.Unknown)
        {
            var items = poolDevices
                .Where(c => c.OperatingSystem == Platform.OperatingSystem && machines.Exists(m => $"{c.InstrumentType} {c.Id}" == m.Name))
                .Select(c =>
            {
            var deviceModel = machines.Find(m => $"{c.InstrumentType} {c.Id}" == m.Name);
            // A machine with no location answer is treated as unknown status rather than checked
            // further.
            if (deviceModel == null)
                return new ManagePoolWaterTestCellViewModel(this, $"{c.InstrumentType} {c.Id}", _poolProfile, ManagePoolWaterTestStatus.Unknown, Permission.Bluetooth, bleType).CalcCommand;
            if (deviceModel.LocationPermission == null)
                return new ManagePoolWaterTestCellViewModel(this, $"{c.InstrumentType} {c.Id}", _poolProfile, ManagePoolWaterTestStatus.Unknown, Permission.Bluetooth, bleType).CalcCommand;
            PermissionStatus bluetoothPermission;
            try
            {
                    // A null Bluetooth answer maps to Unknown, which asks for permission; false
                    // means the user denied it.
                    bluetoothPermission = deviceModel.BluetoothPermission == true ? PermissionStatus.Granted :
                    deviceModel.BluetoothPermission == false ? PermissionStatus.Denied :
                    PermissionStatus.Unknown;
                }
                catch
            {
                    bluetoothPermission = PermissionStatus.Unknown;
                }
            if (bluetoothPermission == PermissionStatus.Unknown)
                return new ManagePoolWaterTestCellViewModel(this, $"{c.InstrumentType} {c.Id}", _poolProfile, ManagePoolWaterTestStatus.NeedsPermission, Permission.Bluetooth, bleType).CalcCommand;
            if (bluetoothPermission == PermissionStatus.Denied)
                return new ManagePoolWaterTestCellViewModel(this, $"{c.InstrumentType} {c.Id}", _poolProfile, ManagePoolWaterTestStatus.PermissionDenied, Permission.Bluetooth, bleType).CalcCommand;

            PermissionStatus locationPermission;

            try
            {
                    locationPermission = deviceModel.LocationPermission == true ? PermissionStatus.Granted :
                    deviceModel.LocationPermission == false ? PermissionStatus.Denied :
                    PermissionStatus.Unknown;
                }catch{
                    locationPermission = PermissionStatus.Unknown;
                        }
            // Location permission is checked only on Android; other platforms go straight to the
            // power and results checks.
            if( Platform.OperatingSystem == DevicePlatform.Android)
            {
            if (locationPermission == PermissionStatus.Unknown)
                return new ManagePoolWaterTestCellViewModel(this, $"{c.InstrumentType} {c.Id}", _poolProfile, ManagePoolWaterTestStatus.NeedsPermission, Permission.Location, bleType).CalcCommand;
                    if (locationPermission == PermissionStatus.Denied)
                        return new ManagePoolWaterTestCellViewModel(this, $"{c.InstrumentType} {c.Id}", _poolProfile, ManagePoolWaterTestStatus.PermissionDenied, Permission.Location, bleType).CalcCommand;
            }
                // Only AccuBlue devices report power state; one reported off must be plugged in
                // before testing.
                if (c.InstrumentType == InstrumentType.Accublue && deviceModel.IsOn == false)
                {
                    return new ManagePoolWaterTestCellViewModel(this, $"{c.InstrumentType} {c.Id}", _poolProfile, ManagePoolWaterTestStatus.NeedsPlugInAndTurnOn, Permission.Bluetooth , bleType).CalcCommand;
                }
                
                
                return new ManagePoolWaterTestCellViewModel(this, $"{c.InstrumentType} {c.Id}", _poolProfile, ManagePoolWaterTestStatus.GetTestResults, Permission.Bluetooth , bleType).CalcCommand;
            });
            devices.AddRange(items);
        }
        
        // Cells with the same title are collapsed to the first, so a device shared by several
        // pools appears once.
        devices = devices.DistinctBy(d=> d.Title).ToList();
        // Sort order by status text: save for offline, get test results, plug in and turn on, then
        // needs permission, then permission denied last. The ordering depends on these exact
        // English phrases in DetailText.
        devices = devices
            .OrderByDescending(d => d.DetailText.ToLower().Contains("save for offline"))
            .ThenByDescending(d => d.DetailText.ToLower().Contains("get test results"))
            .ThenByDescending(d => d.DetailText.ToLower().Contains("plug in and turn on"))
            .ThenBy(d => d.DetailText.ToLower().Contains("needs bluetooth permission") || d.DetailText.ToLower().Contains("needs location permission"))
            .ThenBy(d => d.DetailText.ToLower().Contains("permission denied"))
            .ToList();
        RaisePropertyChanged(nameof(Devices));
    }

	public List<BaseCellViewModel> Devices { 
        set
        {
                devices = value;
            RaisePropertyChanged();
        }
    }
	public override void Prepare(SpinLiteWaterTestViewModelParameters p)
    {
        ManageParams = p;
        // Parameters falls back to an empty object so later reads such as Parameters.PoolProfile
        // do not need a null check.
        if (Parameters == null)
        {
            Parameters = new SpinLiteWaterTestViewModelParameters();
        }
        _poolProfileCell = new BaseCellViewModel("My Pools", () => CreateDetailCell(_dropDownOptions), async () => await NavService.Navigate<ManagePoolViewModel>());
        _myPoolHistoryCell = new BaseCellViewModel("Results", () => null, async () => await NavService.Navigate<ManagePoolTestHistoryViewModel>());

        _poolSettingsCell = new BaseCellViewModel("Pool Settings", () => null, async () => await NavService.Navigate<ManagePoolSettingsMenuViewModel>());
        _devicesCell = new BaseCellViewModel("My Devices", () => null, async () => await NavService.Navigate<DevicesViewModel>());
        _testYourWaterCell = new BaseCellViewModel("Test Your Pool", () => null, async () => await NavService.Navigate<PreSpinLiteWaterTestViewModel>() ,ButtonTitle.TEST, "ic_redsample_water_2");
        _notificationsAccountItemCellViewModel = new BaseCellViewModel("Notifications", () => null, async () => await NavService.Navigate<SelectNotificationsFromAccountMenuViewModel>());
        _removePoolItemCell = new RemoveProfileImageCellViewModel("Remove Pool", name: "ic_redxmark_4", callback: async () =>
        {
            var conifg = new AlertConfig
            {
                Title = "Are you sure you want to remove your pool?",
                Message = "This will remove your pool and associated water test history"
            };
            conifg.SetPositive("Yes, Remove Pool", _ => { });
            conifg.SetNegative("Nevermind", _ => { });

            // Removal runs only when the user confirms; any other answer leaves the pool
            // untouched.
            var removePool = await UserDialogs.Instance.ConfirmAsync(conifg);
            if (removePool is true)
            {
                var result = await PoolProfileRepository.RemovePoolProfile(_poolProfile.PoolProfileId);
                // Success needs both the call to succeed and the returned flag to be true.
                if (result.Success && result.Data)
                {
                    // The short delay lets the confirm dialog close before the success toast
                    // appears.
                    await Task.Delay(100);
                    UserDialogs.Instance.ShowSuccess("Pool Removed");
                    // Completes the finished result before navigating back to the pool screen.
                    await _finishedSubject.SetResultAsync(true);
                    await NavService.Navigate<ManagePoolViewModel>();
                }
                else
                {
                    var message = result.Messages?.FirstOrDefault() ?? "";
                    var conifg2 = new AlertConfig();
                    // A conflict means the pool is the active one for cloud-connected devices and
                    // gets its own explanation; other failures show the server's first message, or
                    // an empty one.
                    if (result?.StatusCode == Status.Conflict)
                    {
                        conifg2 = new AlertConfig
                        {
                            Title = "Cannot Remove Pool",
                            Message = "You cannot remove the selected pool. This is the active pool for the cloud-connected devices."
                        };
                    }
                    else{
                    conifg2 = new AlertConfig
                    {
                        Title = "Unable to Remove Pool",
                        Message = message
                    };
                    }
                    
                    conifg2.SetNegative("Back");
                    await UserDialogs.Instance.ConfirmAsync(conifg2);
                }
            }
        });

        _managePoolWaterTest = new ManagePoolWaterTestCellViewModel(this);
        _poolProfilesSummary = new ManagePoolProfileSummaryCellViewModel();
        Cells = new List<List<BaseCellViewModel>>
        {
            new List<BaseCellViewModel>
            {
                _managePoolWaterTest
            },
            new List<BaseCellViewModel>
            {
                _poolProfilesSummary,
                _myPoolHistoryCell,
                _testYourWaterCell
            },
            new List<BaseCellViewModel>
            {
                _poolProfileCell,
                _notificationsAccountItemCellViewModel,
                new BaseCellViewModel("For Professionals", () => null, async () => await DisplayProfessionalDialog()),
                _poolSettingsCell,
                new BaseCellViewModel("Backup & Restore Profile", () => null, async () => await NavService.Navigate<BackupAndRestoreMenuViewModel>()),
                new BaseCellViewModel("Account Settings", () => _loggedIn.Title, async () => {
                    // Account Settings opens only when the logged-in cell is hidden or still says
                    // "Login".
                    if (!_loggedIn.ButtonVisible || _loggedIn.Title == "Login")
                    {
                       await NavService.Navigate<AccountMenuViewModel>();
                    }
                }, _loggedIn.ButtonTitle),
                _devicesCell,
            },
             new List<BaseCellViewModel>
            {
                _removePoolItemCell,
            },
        };
        // The water-test and test-your-pool cells are created again here, so Sections and the
        // fields refer to these new instances while Cells keeps the earlier ones; ViewAppearing
        // updates only the field instances.
        _managePoolWaterTest = new ManagePoolWaterTestCellViewModel(this);
        _testYourWaterCell = new BaseCellViewModel("Test Your Pool", () => null, async () => await NavService.Navigate<PreSpinLiteWaterTestViewModel>(), ButtonTitle.TEST, "ic_redsample_water_2");
        Sections = new List<BaseCellViewModel>
        {
            _managePoolWaterTest,
            _poolProfilesSummary,
            _testYourWaterCell,
            _myPoolHistoryCell
        };
    }
}
