/*
 * Shows the details of one pool profile chosen by id. Prepare stores the id. Each ViewAppearing
 * reloads the launch options, looks up the profile once, caches the surface and sanitizer lists,
 * and rebuilds ListItems from header, edit, address, specification, equipment and info rows. When
 * no profile matches the id, the list holds only a remove row, and only for logged-in users.
 * ViewAppeared then sends an analytics event on Android only, using the cached profile and
 * surfaces.
 */
using Acr.UserDialogs;
using Xamarin.Essentials;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO;
using Ralmevik.DTO.Constants;
using MvvmCross.Commands;
using System.Collections.ObjectModel;

namespace Ralmevik.Core.ViewModels.MyPool;

public class PoolDetailViewModel: BaseListViewModel<string>
{
    string _poolProfileId;
    AppLaunch _dropDownOptions;
    PoolProfile _poolProfile;
    List<Brand> _poolSurfaces;
    List<Brand> _poolSanitizers;
    bool _isInitialized;
    private RemoveProfileImageCellViewModel _removePoolItemCell;
    ImageOnlyTableCellViewModel imageOnlyTableCell;
    PoolProfileEditLinkCellViewModel poolProfileEditLinkCellViewModel;
    AddressTextTableCellViewModel addressTextTableCellViewModel;
    PoolSpecificationsCellViewModel _poolSpecificationsCell;
    PoolEquipmentCellViewModel _poolEquipmentCell;

    private readonly IMvxNavigationService _navigationService;

    public PoolDetailViewModel(IAggregatedServices services) : base(services) { }

    /// <summary>Shows the rows again when the screen comes back from a modal.</summary>
    public IMvxCommand RefreshDeviceListCommand => new MvxCommand(() => RaisePropertyChanged(nameof(ListItems)));

    public override async void ViewAppearing()
    {
        base.ViewAppearing();
        _dropDownOptions = await PoolProfileService.GetAppLaunchAsync();
        _isInitialized = false;
        // The profile is looked up only while _poolProfile is null, so later appearances reuse it.
        // The remove row deletes the profile by id and then closes this screen.
        if (_poolProfile == null)
        {
            var poolProfiles = await PoolProfileService.GetPoolProfileListAsync();
            _poolProfile = poolProfiles.Find(c => c.Id == _poolProfileId);
            var sections = new List<BaseCellViewModel>();
            _removePoolItemCell = new RemoveProfileImageCellViewModel("ic_redxmark_4", async () =>
            {
                await PoolProfileService.DeletePoolProfileAsync(_poolProfileId);
                await NavigationService.Close(this);
            });
            if (SessionProvider.IsUserLoggedIn)
                sections.Add(_removePoolItemCell);

            ListItems = new ObservableCollection<BaseCellViewModel>(sections);
        }
        // An unmatched id stops here and leaves the list with only the remove row, or empty.
        if (_poolProfile == null)
        {
            return;
        }


        // Surface and sanitizer lists are fetched once and kept for later appearances.
        if (_poolSurfaces == null)
            _poolSurfaces = await PoolProfileService.GetPoolSurfacesAsync();
        if (_poolSanitizers == null)
            _poolSanitizers = await PoolProfileService.GetPoolSanitizersAsync();
        ViewTitle = $"{_poolProfile.PoolName}";
        var locale = Thread.CurrentThread.CurrentUICulture;
        var localeInfo = locale.TextInfo;
        var dataNullString = "--";
        var pollSurface = _poolSurfaces.FirstOrDefault(p => p.BrandName == _poolProfile.Liner)?.BrandName;
        // The sanitizer matches on brand name or abbreviation. A result of "Other", or no match,
        // falls back to looking up OtherSanitizer in the launch options' sanitizer list.
        var poolSanitizer = _poolSanitizers.FirstOrDefault(p => p.BrandName == _poolProfile.Sanitization || p.Abbreviation == _poolProfile.Sanitization)?.BrandName;
        // True when this first lookup found a name, before any fallback.
        var poolSanitizerNotFound = !string.IsNullOrWhiteSpace(poolSanitizer);
        if (poolSanitizer == "Other" || poolSanitizer == null)
            poolSanitizer = _dropDownOptions.PoolSanitizers.FirstOrDefault(s => s.BrandName == _poolProfile.OtherSanitizer)?.BrandName;
        // The header, edit link, address, specification and equipment rows show this profile.
        imageOnlyTableCell = new ImageOnlyTableCellViewModel("ic_poolprofile", "ic_settings", _poolProfile.PoolName, Strings.PoolDetails, null,
            () => NavigationService.Navigate<EditPoolProfileViewModel, string>(_poolProfile.Id));
        poolProfileEditLinkCellViewModel = new PoolProfileEditLinkCellViewModel(_poolProfile, NavigationService);
        // Missing values display as "--".
        addressTextTableCellViewModel = new AddressTextTableCellViewModel(_poolProfile.PoolAddress?.GetStreetCityStateZip() ?? dataNullString);
        _poolSpecificationsCell = new PoolSpecificationsCellViewModel(pollSurface ?? dataNullString, poolSanitizer ?? dataNullString, _poolProfile.PoolType.ToString(), $"{_poolProfile.SizeInGallons}");
        _poolEquipmentCell = new PoolEquipmentCellViewModel();
        var cellList = new List<BaseCellViewModel>
        {
            imageOnlyTableCell,
            poolProfileEditLinkCellViewModel,
            addressTextTableCellViewModel,
               new FormInfoCellViewModel("Spa", localeInfo.ToTitleCase($"{(_poolProfile.PoolType != PoolType.PoolOnly ? "Yes" : "No")}")),
        };
        // Spa reads "Yes" for any pool type other than PoolOnly, and only then is a Spa Sanitizer
        // row added.
        if (_poolProfile.PoolType != PoolType.PoolOnly)
        {
            cellList.Add(new FormInfoCellViewModel("Spa Sanitizer", _poolProfile.SpaSanitizer ?? dataNullString));
        }
        cellList.AddRange(new List<BaseCellViewModel>
        {
            _poolSpecificationsCell,
            _poolEquipmentCell,
               new FormInfoCellViewModel("Surface", pollSurface ?? dataNullString),
               new FormInfoCellViewModel("Sanitizer", poolSanitizer ?? dataNullString),

        });
        // The tablets row is added only when the first sanitizer lookup found nothing.
        if (!poolSanitizerNotFound)
            cellList.Add(new FormInfoCellViewModel("Tablets in Pool Floater", $"{_poolProfile?.Tablets}"));

        await Task.Delay(1);
        // Replaces any list set above, including the remove-only one.
        ListItems = new ObservableCollection<BaseCellViewModel>(cellList);
    }

    /// <summary>
    /// Runs before ViewAppearing. The id is used both for the lookup and for deletion.
    /// </summary>
    public override void Prepare(string parameter)
    {
        _poolProfileId = parameter;
    }

    public override async void ViewAppeared()
    {
        base.ViewAppeared();
        // On Android only, it waits 300 ms and then reads _poolSurfaces and _poolProfile, which
        // ViewAppearing must have set by then. The label is the name of the surface whose BrandId
        // equals the pool type's integer value as text, or empty when no surfaces are cached.
        if (DeviceInfo.Platform == DevicePlatform.Android)
        {
            await Task.Delay(300);
            AnalyticsHelper.Create(AnalyticsService, "View pool profile").SetParameter("category", "Pool Profile").SetParameter("label",
                !_poolSurfaces.Any() ? "" : _poolSurfaces.FirstOrDefault(b => b.BrandId == ((int)_poolProfile.PoolType).ToString())?.BrandName).Send();
        }
    }
}
