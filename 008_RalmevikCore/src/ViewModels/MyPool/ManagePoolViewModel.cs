/*
 * Drives a pool management screen. Prepare builds the menu, summary and water-test cell view
 * models and puts them into Cells sections and a flat ListItems list. Each ViewAppearing fills in
 * those cells: for a logged-in user it loads the pool profiles, picks one, gathers devices that
 * share the selected device's group, and sets button visibility from remote configuration. It then
 * matches those devices to Bluetooth machines, gives each entry a status based on permissions and
 * power, removes duplicates, sorts them, and publishes the result through Devices. Prepare has to
 * run first, because ViewAppearing writes into the cells it creates.
 */
using Acr.UserDialogs;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.DTO;
using Xamarin.Essentials;
using Ralmevik.Core.Models;
using Ralmevik.DTO.Enums;
using Ralmevik.Core.Models;
using Ralmevik.Core.ViewModels.WaterTesting.AccuBlue;

namespace Ralmevik.Core.ViewModels.MyPool;

public partial class ManagePoolViewModel : PreAccuBlueWaterTestViewModel, IMvxViewModel<SpinLiteWaterTestViewModelParameters>
{
    /// <summary>
    /// _poolProfiles and _poolProfile are filled in ViewAppearing. _poolProfile is the profile
    /// shown and the one that the remove, settings and devices actions act on.
    /// </summary>
    List<PoolProfile> _poolProfiles;
    PoolProfile _poolProfile;
    ManagePoolProfileSummaryCellViewModel _poolProfilesSummary;
    ManagePoolWaterTestCellViewModel _managePoolWaterTest;
    ManagePoolMenuCellViewModel _testYourWaterCell;
    ManagePoolMenuCellViewModel _myPoolHistoryCell;
    ManagePoolMenuCellViewModel _notificationsAccountItemCellViewModel;
    RemoveProfileImageCellViewModel _removePoolItemCell;
    ManagePoolMenuCellViewModel _poolProfileCell;
    ManagePoolMenuCellViewModel _poolSettingsCell;
    ManagePoolMenuCellViewModel _devicesCell;
    string _anchorButtonTitle;
    IMvxAsyncCommand _editCommand;
    IMvxAsyncCommand _anchorButtonCommand;
    /// <summary>
    /// Device entries, cleared and rebuilt on each appearance and exposed through Devices.
    /// </summary>
    List<ManagePoolMenuCellViewModel> devices = new List<ManagePoolMenuCellViewModel>();
    BleFramwork bleType;



    /// <summary>
    /// Setter-only. Assigning raises a property change so the bound title updates. ViewAppearing
    /// sets it to "Login" when a customer session exists and to "Create Account" otherwise.
    /// </summary>
    public string AnchorButtonTitle
    {
        set
        {
            _anchorButtonTitle = value;
            RaisePropertyChanged();
        }
    }

    /// <summary>
    /// Created on first access and reused after that. It opens the pool profile editor.
    /// </summary>
    public IMvxAsyncCommand EditCommand => _editCommand ??= new MvxAsyncCommand(async () =>
         {
             await NavigationService.Navigate<EditPoolProfileViewModel>();
         });


    /// <summary>
    /// True only when the caller passed a specific profile in Parameters.
    /// </summary>
    public bool CancelButtonVisible => Parameters?.PoolProfile != null;

    /// <summary>
    /// Created lazily like EditCommand, and navigates to the same editor.
    /// </summary>
    public IMvxAsyncCommand AnchorButtonCommand => _anchorButtonCommand ??= new MvxAsyncCommand(async () =>
        {
            await NavigationService.Navigate<EditPoolProfileViewModel>();
        });

    /// <summary>
    /// Declared async void, so callers don't wait for it. The cells and Devices change as each
    /// await completes, after the screen has started appearing.
    /// </summary>
    public override async void ViewAppearing()
    {
        base.ViewAppearing();

        // When the remote flag is false, the history cell is relabelled. Otherwise it keeps the
        // "Results" title set in Prepare.
        if (await Account.FirebaseRemoteConfigService.GetConfigurationBoolValueAsync("waterTest") is false)
        {
            _myPoolHistoryCell.Title = "Past Readings";
        }

        var poolDevices = new List<Device>();
        var isLoggedIn = SessionProvider.IsUserLoggedIn;
        if (isLoggedIn)
        {
            _poolProfiles = await PoolProfileService.GetPoolProfileListAsync();
            // A passed profile wins. Otherwise the first profile in the list is shown, so at least
            // one profile must exist when none is passed.
            _poolProfile = Parameters.PoolProfile ?? _poolProfiles[0];
            ViewTitle = _poolProfile.PoolName;
            // Uses the profile's first water test, or an empty WaterTest when it has none, so the
            // status and expiration text below always have an object to read.
            WaterTest = _poolProfile.WaterTests?.FirstOrDefault() ?? new WaterTest();
            if (!string.IsNullOrWhiteSpace(_poolProfile.PoolSelectedDeviceId))
            {
                // The selected device id is decoded only to get its group. Every profile whose
                // device id decodes to the same GroupFromat adds a device, so pools in one group
                // list each other's devices.
                var selectedDevice = Utils.DecodePoolDeviceId(_poolProfile.PoolSelectedDeviceId);
                var guid = selectedDevice.GroupFromat;
                poolDevices = _poolProfiles
                    .Where(c => !string.IsNullOrWhiteSpace(c.PoolSelectedDeviceId))
                    .Select(c => c.PoolSelectedDeviceId.PoolDeviceIdToDevice())
                    .Where(c => c.GroupFromat == guid)
                    .ToList();
                poolDevices.ForEach(c =>
                {
                    // Each device is named after the profile that selected it. Display is the ID,
                    // with the chamber appended for AccuBlue devices: ID "X1" with chamber "2"
                    // gives "X1 2".
                    c.DeviceName = _poolProfiles.Find(p => p.PoolSelectedDeviceId == c.PoolSelectedDeviceId)?.PoolName;
                    var display = c.ID;
                    if (c.InstrumentType == InstrumentType.Accublue)
                    {
                        display += " " + c.Chamber;
                    }
                    c.Display = display;
                });
                // Oldest SortDate first.
                poolDevices = poolDevices.OrderBy(c => c.SortDate).ToList();
            }

            var poolStatus = PoolStatusHelper.GetPoolStatus(WaterTest, _poolProfile, _dropDownOptions, c => new WeatherCode(c));
            // The results button shows only when devices exist and the screen was not opened from
            // results. Test Your Pool shows only when there are no devices.
            _poolProfilesSummary.ResultsButtonVisible = !Parameters.CameFromResults && poolDevices.Count > 0;
            _poolProfilesSummary.ResultsText = poolStatus;
            _poolProfilesSummary.ResultsExpirationText = WaterTest.GetResultsExpirationText();
            _testYourWaterCell.ButtonVisible = poolDevices.Count == 0;
            _removePoolItemCell.SetButtonVisible(Parameters.PoolProfile != null);
            // Each of these three menu buttons is shown according to its own remote configuration
            // key.
            _poolProfileCell.ButtonVisible = await Account.FirebaseRemoteConfigService.GetConfigurationBoolValueAsync("poolprofile");
            _poolSettingsCell.ButtonVisible = await Account.FirebaseRemoteConfigService.GetConfigurationBoolValueAsync("referencedata");
            _notificationsAccountItemCellViewModel.ButtonVisible = await Account.FirebaseRemoteConfigService.GetConfigurationBoolValueAsync("notifications");
            _devicesCell.DevicesCount = poolDevices.Count;
            _managePoolWaterTest.DevicesCount = poolDevices.Count;
        }
        var account = SessionProvider.IsUserLoggedIn ? SessionProvider.Session.Customer : null;
        AnchorButtonTitle = account != null ? "Login" : "Create Account";
        RaiseAllPropertiesChanged();
        // Cleared before rebuilding, so repeated appearances don't pile up entries.
        devices.Clear();
        var machines = await GetBluetoothMachinesAsync();
        // A null machine list or an unknown platform skips matching, which leaves Devices empty
        // after the clear.
        if (machines != null && DeviceInfo.Platform != DevicePlatform.Unknown)
        {
            // A device qualifies when its OperatingSystem equals the current platform name and
            // some machine is named "<InstrumentType> <ID>". That same string becomes the entry's
            // title.
            var items = poolDevices
                .Where(c => c.OperatingSystem == DeviceInfo.Platform.ToString() && machines.Exists(m => $"{c.InstrumentType} {c.ID}" == m.Name))
                .Select(c =>
            {
            var deviceModel = machines.Find(m => $"{c.InstrumentType} {c.ID}" == m.Name);
            // A missing machine, or a null LocationPermission below, yields an Unknown status
            // without any further checks.
            if (deviceModel == null)
                return new ManagePoolWaterTestCellViewModel(this, $"{c.InstrumentType} {c.ID}", _poolProfile, ManagePoolWaterTestStatus.Unknown, Permission.Bluetooth, bleType).CalcCommand;
            if (deviceModel.LocationPermission == null)
                return new ManagePoolWaterTestCellViewModel(this, $"{c.InstrumentType} {c.ID}", _poolProfile, ManagePoolWaterTestStatus.Unknown, Permission.Bluetooth, bleType).CalcCommand;
            PermissionStatus bluetoothPermission;
            try
            {
                    // BluetoothPermission maps true to Granted, false to Denied and anything else
                    // to Unknown. An exception while reading it also counts as Unknown.
                    bluetoothPermission = deviceModel.BluetoothPermission == true ? PermissionStatus.Granted :
                    deviceModel.BluetoothPermission == false ? PermissionStatus.Denied :
                    PermissionStatus.Unknown;
                }
                catch
            {
                    bluetoothPermission = PermissionStatus.Unknown;
                }
            // Bluetooth is checked before location. Unknown produces a needs-permission entry,
            // Denied produces a denied entry, and either one ends the chain.
            if (bluetoothPermission == PermissionStatus.Unknown)
                return new ManagePoolWaterTestCellViewModel(this, $"{c.InstrumentType} {c.ID}", _poolProfile, ManagePoolWaterTestStatus.NeedsPermission, Permission.Bluetooth, bleType).CalcCommand;
            if (bluetoothPermission == PermissionStatus.Denied)
                return new ManagePoolWaterTestCellViewModel(this, $"{c.InstrumentType} {c.ID}", _poolProfile, ManagePoolWaterTestStatus.PermissionDenied, Permission.Bluetooth, bleType).CalcCommand;

            PermissionStatus locationPermission;

            try
            {
                    locationPermission = deviceModel.LocationPermission == true ? PermissionStatus.Granted :
                    deviceModel.LocationPermission == false ? PermissionStatus.Denied :
                    PermissionStatus.Unknown;
                }catch{
                    locationPermission = PermissionStatus.Unknown;
                        }
            // Location permission only affects the status on Android. It uses the same Unknown and
            // Denied mapping as Bluetooth, but names Location as the permission.
            if( DeviceInfo.Platform == DevicePlatform.Android)
            {
            if (locationPermission == PermissionStatus.Unknown)
                return new ManagePoolWaterTestCellViewModel(this, $"{c.InstrumentType} {c.ID}", _poolProfile, ManagePoolWaterTestStatus.NeedsPermission, Permission.Location, bleType).CalcCommand;
                    if (locationPermission == PermissionStatus.Denied)
                        return new ManagePoolWaterTestCellViewModel(this, $"{c.InstrumentType} {c.ID}", _poolProfile, ManagePoolWaterTestStatus.PermissionDenied, Permission.Location, bleType).CalcCommand;
            }
                // An AccuBlue machine whose IsOn equals false must be plugged in and turned on.
                // Every other entry that passed the checks gets the test-results status.
                if (c.InstrumentType == InstrumentType.Accublue && deviceModel.IsOn == false)
                {
                    return new ManagePoolWaterTestCellViewModel(this, $"{c.InstrumentType} {c.ID}", _poolProfile, ManagePoolWaterTestStatus.NeedsPlugInAndTurnOn, Permission.Bluetooth , bleType).CalcCommand;
                }
                
                
                return new ManagePoolWaterTestCellViewModel(this, $"{c.InstrumentType} {c.ID}", _poolProfile, ManagePoolWaterTestStatus.GetTestResults, Permission.Bluetooth , bleType).CalcCommand;
            });
            devices.AddRange(items);
        }
        
        // Entries with the same Title collapse to the first one.
        devices = devices.DistinctBy(d=> d.Title).ToList();
        // Each sort key is a boolean over the lowercased DetailText, so every DetailText must be
        // non-null. OrderByDescending puts matches first and ThenBy puts them last. "save for
        // offline" entries lead, then "get test results", then "plug in and turn on". Among the
        // remaining entries, unmatched ones come first, then "permission denied", and "needs …
        // permission" entries come last.
        devices = devices
            .OrderByDescending(d => d.DetailText.ToLower().Contains("save for offline"))
            .ThenByDescending(d => d.DetailText.ToLower().Contains("get test results"))
            .ThenByDescending(d => d.DetailText.ToLower().Contains("plug in and turn on"))
            .ThenBy(d => d.DetailText.ToLower().Contains("needs bluetooth permission") || d.DetailText.ToLower().Contains("needs location permission"))
            .ThenBy(d => d.DetailText.ToLower().Contains("permission denied"))
            .ToList();
        // Tells bindings to re-read Devices once the sorted list is in place.
        RaisePropertyChanged(nameof(Devices));
    }

	/// <summary>
	/// Setter-only. It replaces the backing list and raises a change.
	/// </summary>
	public List<ManagePoolMenuCellViewModel> Devices { 
        set
        {
                devices = value;
            RaisePropertyChanged();
        }
    }
	/// <summary>
	/// Keeps the incoming parameters in ManageParams and ensures Parameters is never null, so later
	/// reads of Parameters.PoolProfile and Parameters.CameFromResults don't hit a null object.
	/// </summary>
	public void Prepare(SpinLiteWaterTestViewModelParameters p)
    {
        ManageParams = p;
        if (Parameters == null)
        {
            Parameters = new SpinLiteWaterTestViewModelParameters();
        }
        // My Pools gets its detail text from CreateDetailCell and opens this same view model
        // again.
        _poolProfileCell = new ManagePoolMenuCellViewModel("My Pools", () => CreateDetailCell(_dropDownOptions), async () => await NavigationService.Navigate<ManagePoolViewModel>());
        _myPoolHistoryCell = new ManagePoolMenuCellViewModel("Results", () => null, async () => await NavigationService.Navigate<WaterTestHistoryListViewModel>());

        // The settings and devices actions read _poolProfile only when tapped, so they pass null
        // until ViewAppearing has loaded a profile.
        _poolSettingsCell = new ManagePoolMenuCellViewModel("Pool Settings", () => null, async () => await NavigationService.Navigate<EditPoolProfileViewModel, string>(_poolProfile?.Id));
        _devicesCell = new ManagePoolMenuCellViewModel("My Devices", () => null, async () => await NavigationService.Navigate<PoolDetailViewModel, string>(_poolProfile?.Id));
        _testYourWaterCell = new ManagePoolMenuCellViewModel("Test Your Pool", () => null, async () => await ValidatePoolProfileAndStartWaterTest() ,ButtonTitle.TEST, "ic_redsample_water_2");
        _notificationsAccountItemCellViewModel = new ManagePoolMenuCellViewModel("Notifications", () => null, async () => await NavigationService.Navigate<MaintenanceRemindersViewModel>());
        // Removal asks for confirmation first. On success it waits 100 ms, shows a success
        // message, completes _finishedSubject with true and navigates to this screen again. On
        // failure, a Conflict status shows a fixed message about cloud-connected devices; any
        // other failure shows the first returned message, or an empty one.
        _removePoolItemCell = new RemoveProfileImageCellViewModel("ic_redxmark_4", async () =>
        {
            var conifg = new ConfirmConfig
            {
                Title = "Are you sure you want to remove your pool?",
                Message = "This will remove your pool and associated water test history"
            };
            conifg.OkText = "Yes, Remove Pool";
            conifg.CancelText = "Nevermind";

            var removePool = await UserDialogs.ConfirmAsync(conifg);
            if (removePool is true)
            {
                // _poolProfile must already be loaded by ViewAppearing, because its Id is read
                // directly here.
                var result = await RemovePoolProfileAsync(_poolProfile.Id);
                if (result.Success && result.Data)
                {
                    await Task.Delay(100);
                    UserDialogs.ShowSuccess("Pool Removed");
                    _finishedSubject.TrySetResult(true);
                    await NavigationService.Navigate<ManagePoolViewModel>();
                }
                else
                {
                    var message = result.Messages?.FirstOrDefault() ?? "";
                    var conifg2 = new ConfirmConfig();
                    if (result?.StatusCode == Status.Conflict)
                    {
                        conifg2 = new ConfirmConfig
                        {
                            Title = "Cannot Remove Pool",
                            Message = "You cannot remove the selected pool. This is the active pool for the cloud-connected devices."
                        };
                    }
                    else{
                    conifg2 = new ConfirmConfig
                    {
                        Title = "Unable to Remove Pool",
                        Message = message
                    };
                    }
                    
                    conifg2.CancelText = "Back";
                    await UserDialogs.ConfirmAsync(conifg2);
                }
            }
        });

        _managePoolWaterTest = new ManagePoolWaterTestCellViewModel(this);
        _poolProfilesSummary = new ManagePoolProfileSummaryCellViewModel();
        // Four sections: the water-test cell; summary, history and test; the menu entries; and the
        // remove row.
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
                new ManagePoolMenuCellViewModel("For Professionals", () => null, async () => await DisplayProfessionalDialog()),
                _poolSettingsCell,
                new ManagePoolMenuCellViewModel("Backup & Restore Profile", () => null, async () => await NavigationService.Navigate<PoolProfileListViewModel>()),
                new ManagePoolMenuCellViewModel("Account Settings", () => _loggedIn.Title, async () => {
                    // Opens the account screen only when _loggedIn is hidden or titled "Login".
                    // Otherwise tapping does nothing.
                    if (!_loggedIn.ButtonVisible || _loggedIn.Title == "Login")
                    {
                       await NavigationService.Navigate<Account.ManageMyAccountViewModel>();
                    }
                }, _loggedIn.ButtonTitle),
                _devicesCell,
            },
             new List<BaseCellViewModel>
            {
                _removePoolItemCell,
            },
        };
        // Both fields are assigned new instances after Cells is built. Cells keeps the earlier
        // objects, while ListItems and ViewAppearing use these new ones.
        _managePoolWaterTest = new ManagePoolWaterTestCellViewModel(this);
        _testYourWaterCell = new ManagePoolMenuCellViewModel("Test Your Pool", () => null, async () => await ValidatePoolProfileAndStartWaterTest(), ButtonTitle.TEST, "ic_redsample_water_2");
        // The flat list has four rows: water test, summary, test button and history.
        ListItems = new ObservableCollection<BaseCellViewModel>
        {
            _managePoolWaterTest,
            _poolProfilesSummary,
            _testYourWaterCell,
            _myPoolHistoryCell
        };
    }
}
