using Acr.UserDialogs;

namespace Ralmevik.Core.ViewModels.MyPool;

/// <summary>
/// Read-only detail view of one pool profile, chosen by the id passed to Prepare.
/// </summary>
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
    public override async void ViewAppearing()
    {
        base.ViewAppearing();
        _dropDownOptions = await AppLaunchRepository.GetContentAsync(true);
        _isInitialized = false;
        // The profile is looked up only once; later appearances reuse it, and the remove cell is
        // shown only to users with an account.
        if (_poolProfile == null)
        {
            var poolProfiles = await PoolProfileRepository.GetPoolProfileListAsync(-1);
            _poolProfile = poolProfiles.Find(c => c.PoolProfileId.ToString() == _poolProfileId);
            var sections = new List<BaseCellViewModel>();
            var account = await AccountRepository.GetUserAccountAsync();
            if (account != null)
                sections.Add(_removePoolItemCell);

            Sections = sections;
        }
        // An unknown id leaves only the remove section on screen.
        if (_poolProfile == null)
        {
            return;
        }


        // Surface and sanitizer lists are fetched once and cached for later appearances.
        if (_poolSurfaces == null)
            _poolSurfaces = await PoolProfileRepository.GetPoolSurfaceList();
        if (_poolSanitizers == null)
            _poolSanitizers = await PoolProfileRepository.GetPoolSanitizerList();
        Title = $"{_poolProfile.Name}";
        var locale = Thread.CurrentThread.CurrentUICulture;
        var localeInfo = locale.TextInfo;
        var dataNullString = "--";
        var pollSurface = _poolSurfaces.FirstOrDefault(p => p.Name == _poolProfile.Surface)?.Name;
        // A sanitizer matches by name or abbreviation; "Other" or no match falls back to the
        // profile's OtherSanitizer looked up in the dropdown options.
        var poolSanitizer = _poolSanitizers.FirstOrDefault(p => p.Name == _poolProfile.Sanitizer || p.Abbreviation == _poolProfile.Sanitizer)?.Name;
        // True when a sanitizer was matched; the tablets row is added only when no match was
        // found.
        var poolSanitizerNotFound = !string.IsNullOrWhiteSpace(poolSanitizer);
        if (poolSanitizer == "Other" || poolSanitizer == null)
            poolSanitizer = _dropDownOptions.Sanitizer.FirstOrDefault(s => s.Name == _poolProfile.OtherSanitizer)?.Name;
        var cellList = new List<BaseCellViewModel>
        {
            imageOnlyTableCell,
            poolProfileEditLinkCellViewModel,
            addressTextTableCellViewModel,
               new TextPairCellViewModel("Spa", localeInfo.ToTitleCase($"{(_poolProfile.HasSpa ? "Yes" : "No")}")),
        };
        // The spa sanitizer row appears only for pools with a spa and shows "--" when unset.
        if (_poolProfile.HasSpa == true)
        {
            cellList.Add(new BaseCellViewModel("Spa Sanitizer", () => _poolProfile.SpaSanitizer ?? dataNullString));
        }
        cellList.AddRange(new List<BaseCellViewModel>
        {
            _poolSpecificationsCell,
            _poolEquipmentCell,
               new TextPairCellViewModel("Surface", pollSurface ?? dataNullString),
               new TextPairCellViewModel("Sanitizer", poolSanitizer ?? dataNullString),

        });
        if (!poolSanitizerNotFound)
            cellList.Add(new TextPairCellViewModel("Tablets in Pool Floater", $"{_poolProfile?.Tablets}"));

        await Task.Delay(1);
        Sections = cellList;
    }

    public override void Prepare(string parameter)
    {
        _poolProfileId = parameter;
    }

    public override async void ViewAppeared()
    {
        base.ViewAppeared();
        if (Platform.OperatingSystem == DevicePlatform.Android)
        {
            // Tracking on Android waits briefly and names the surface whose Id equals the
            // profile's PoolTypeId.
            await Task.Delay(300);
            Mvx.IoCProvider.Resolve<TrackingService>().TrackView(
                "View pool profile",
                "Pool Profile",
                !_poolSurfaces.Any() ? "" : _poolSurfaces.FirstOrDefault(b => b.Id == _poolProfile.PoolTypeId)?.Name,
                true);
        }
    }
}
