/*
 * Builds the My Pool tab as a list of cards whose content depends on whether the user is a guest
 * and whether they have pool profiles. InitViewAsync picks the state. Guests see a login card plus
 * either their last water test or an empty-history card. Logged-in users with no profiles get a
 * create-profile card, and users with profiles get the full list built by PopulateView. The
 * profile list, the selected profile and the dropdown cell are shared between InitViewAsync,
 * PopulateView and the pool-switching action sheet, so both of the latter rely on InitViewAsync
 * having filled them first.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.Core.ViewModels.WaterTesting.AccuBlue;
using Ralmevik.DTO;
using Ralmevik.DTO.Responses;
using MvvmCross.Commands;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Constants = Ralmevik.Core.Tools.Constants;

namespace Ralmevik.Core.ViewModels.MyPool
{
    public class MyPoolTabViewModel : PreAccuBlueWaterTestViewModel
    {
        /// <summary>
        /// Profiles from the home page data, set only for logged-in users; the action sheet offers
        /// their names and maps the user's pick back to a profile by name.
        /// </summary>
        private List<PoolProfile> _poolProfiles;
        /// <summary>
        /// The selected pool; its Id and PoolName feed the water-test card, the dropdown label and
        /// the edit command.
        /// </summary>
        private PoolProfile _poolProfile;
        private string _anchorButtonTitle = Strings.Test_Water;

        /// <summary>
        /// Created only once the logged-in user has at least one profile, so PopulateView and
        /// ShowPoolProfilesActionSheet must not run before that.
        /// </summary>
        private PoolProfilesDropdownCellViewModel _poolProfilesDropdown;
        private BaseCellViewModel _testYourWaterCell;
        private BaseCellViewModel _myPoolHistoryCell;
        private BaseCellViewModel _notificationsAccountItemCellViewModel;
        private BaseCellViewModel _poolProfileAccountItemCellViewModel;
        private BaseCellViewModel _poolCareTipsCellViewModel;

        private IMvxAsyncCommand _editCommand;
        public IMvxAsyncCommand EditCommand =>
            _editCommand ?? (_editCommand = new MvxAsyncCommand(() =>
            {
                // Passes a null id when no profile has been loaded.
                return DoEditOrCreatePoolProfile(_poolProfile?.Id);
            }));

        IMvxAsyncCommand _anchorButtonCommand;
        public IMvxAsyncCommand AnchorButtonCommand =>
            _anchorButtonCommand ?? (_anchorButtonCommand = new MvxAsyncCommand(ValidatePoolProfileAndStartWaterTest));

        public string AnchorButtonTitle
        {
            get => _anchorButtonTitle;
            set => SetProperty(ref _anchorButtonTitle, value);
        }

        public MyPoolTabViewModel(IAggregatedServices services) : base(services)
        {
            ViewTitle = Strings.MyPool;
            TableBackgroundColor = Constants.Colors.LightGrayBackgroundColor;
        }

        /// <summary>
        /// Runs on every appearance, so the whole card list is rebuilt each time the tab is shown;
        /// as async void it cannot be awaited by the caller.
        /// </summary>
        public override async void ViewAppearing()
        {
            base.ViewAppearing();
            await InitViewAsync();
        }

        protected Task InitViewAsync()
        {
            return GetFromApi(async () =>
            {
                // Built first because both the guest list and the logged-in list include it.
                _testYourWaterCell = new IconCardCellViewModel(Strings.TestYourWater, "ic_test_water", "ic_chevronright", ValidatePoolProfileAndStartWaterTest);

                if (!SessionProvider.IsUserLoggedIn)
                {
                    // Besides returning the result, this assigns waterTestCellViewModel, which the
                    // list below relies on.
                    var hasTest = await GuestHasWaterTest();
                    if (hasTest)
                    {
                        ListItems = new ObservableCollection<BaseCellViewModel>
                        {
                            new HomeGuestCellViewModel(Strings.LoginCardDesciptionMyPool, NavigationService),
                            waterTestCellViewModel,
                            _testYourWaterCell,
                        };
                        return;
                    }

                    ListItems = new ObservableCollection<BaseCellViewModel>
                    {
                        new HomeGuestCellViewModel(Strings.LoginCardDesciptionMyPool, NavigationService),
                        new HomeNoWaterTestHistoryCellViewModel(ValidatePoolProfileAndStartWaterTest),
                    };
                    return;
                }

                var poolProfileResponse = await HomeService.GetDefaultPoolProfileAsync();
                _poolProfile = poolProfileResponse;

                // A profile with an empty name gets a generated one, e.g. Id "42" becomes "Default
                // - 42", so the dropdown has text to show.
                if (_poolProfile is not null && string.IsNullOrEmpty(_poolProfile.PoolName))
                {
                    _poolProfile.PoolName = $"Default - {_poolProfile.Id}";
                }

                var response = await HomeService.GetHomePageDataAsync(false);
                // A null profile list becomes an empty list, so the Any() check below sends the
                // user to the create-profile state.
                response.PoolProfile = response.PoolProfile?.SanitizeAndLogPoolProfileErrors(Logger, SessionProvider.Session.Customer.Email, SessionProvider.Session.Customer.CRelateCustomerID) ?? new List<PoolProfile>();

                _poolProfiles = response.PoolProfile;
                if (!_poolProfiles.Any())
                {
                    ListItems = new ObservableCollection<BaseCellViewModel>
                    {
                        new CreateYourPoolProfileCellViewModel(EditCommand),
                        new HomeNoWaterTestHistoryCellViewModel(ValidatePoolProfileAndStartWaterTest)
                    };
                    return;
                }

                // These cells are created only in the has-profiles state, just before
                // PopulateView, which places them into the list.
                _poolProfilesDropdown = new PoolProfilesDropdownCellViewModel(ShowPoolProfilesActionSheet);
                _myPoolHistoryCell = new IconCardCellViewModel(Strings.MyPoolHistory, "ic_pool_history",
                    "ic_chevronright", DoGoToWaterTestHistory);
                _notificationsAccountItemCellViewModel = new IconCardCellViewModel(Strings.Maintenance_Reminders,
                    "ic_notificationsettings", "ic_chevronright", DoGoToNotificationSettings);
                _poolProfileAccountItemCellViewModel = new IconCardCellViewModel(Strings.PoolDetails,
                    "ic_poolprofile", "ic_chevronright", DoGoToPoolProfile);
                _poolCareTipsCellViewModel = new IconCardCellViewModel(Strings.Pool_Care_Tips, "ic_pool_care_tip", "ic_chevronright", DoGoToPoolCareTips);

                // PopulateView requests the home page data again rather than reusing the response
                // above.
                await PopulateView();
            });
        }

        private Task DoGoToPoolProfile()
        {
            return GetFromApi(async () =>
            {
                TrackEvent("Click", AnalyticsHelper.PoolProfileEvent);
                var profiles = await PoolProfileService.GetPoolProfileListAsync();
                // A null list compares as false, so zero, one or a missing list all open the
                // editor, with the single profile's id or null.
                if (profiles?.Count > 1)
                {
                    await NavigationService.Navigate(typeof(PoolProfileListViewModel));
                }
                else
                {
                    await NavigationService.Navigate<EditPoolProfileViewModel, string>(profiles?.FirstOrDefault()?.Id);
                }
            });
        }

        private Task DoEditOrCreatePoolProfile(string poolProfileId)
        {
            return NavigationService.Navigate(typeof(EditPoolProfileViewModel), poolProfileId);
        }

        private Task DoGoToWaterTestHistory()
        {
            TrackEvent("Click", AnalyticsHelper.WaterTestHistoryEvent);
            return NavigationService.Navigate(typeof(WaterTestHistoryListViewModel));
        }

        private Task DoGoToPoolCareTips()
        {
            TrackEvent("Click", AnalyticsHelper.WaterTestHistoryEvent);
            return NavigationService.Navigate(typeof(SolveVisibleProblemsViewModel));
        }

        private async Task DoGoToNotificationSettings()
        {
            TrackEvent("Click", AnalyticsHelper.ReminderNotificationSettingsEvent);

            var status = await PlatformService.GetNotificationStatusAsync();
            // While the user has not yet answered the permission prompt, the primer screen is
            // shown instead of the reminders screen.
            var navigateTo = status == NotificationStatus.Undetermined ?
                typeof(PushNotificationPrimerViewModel)
                : typeof(MaintenanceRemindersViewModel);

            await NavigationService.Navigate(navigateTo);
        }

        private async Task ShowPoolProfilesActionSheet()
        {
            // The add-pool option is appended last, after one entry per profile name.
            var options = _poolProfiles.Select(p => p.PoolName).ToList();

            options.Add(Strings.AddAPoolOrSpa);

            var actionSheetResult = await UserDialogs.ActionSheetAsync(Strings.ChooseDifferentPoolOrSpa, Strings.Cancel, null, null, options.ToArray());
            if (actionSheetResult.Equals(Strings.Cancel))
            {
                return;
            }

            if (actionSheetResult.Equals(Strings.AddAPoolOrSpa))
            {
                await NavigationService.Navigate(typeof(EditPoolProfileViewModel));
                return;
            }

            // Choosing the pool that is already selected changes nothing.
            if (actionSheetResult.Equals(_poolProfile?.PoolName))
            {
                return;
            }

            await GetFromApi(async () =>
            {
                // Matches by name, so if two pools share a name the first one in the list is
                // chosen.
                var pool = _poolProfiles.First(p => p.PoolName == actionSheetResult);
                // The local selection changes only after the server accepts the new default; on
                // failure the alert is shown and the view stays as it was.
                var success = await HomeService.SetAsDefaultAsync(pool.Id, false);
                if (!success)
                {
                    await UserDialogs.AlertAsync(Strings.Oops_Client, Strings.Something_Went_Wrong, Strings.OK);
                    return;
                }

                //get the pool profile for the selected pool and update the water test cell
                _poolProfile = pool;
                _poolProfilesDropdown.UpdateSelectedPoolProfile(pool.PoolName);
                await PopulateView();
            });
        }

        private Task PopulateView()
        {
            return GetFromApi(async () =>
            {
                var response = await HomeService.GetHomePageDataAsync(false);
                // When no chemical list comes back, the water-test result card is left out below.
                var chemicalList = response.GetChemicalList(_poolProfile);

                if (_poolProfile is not null)
                {
                    _poolProfilesDropdown.UpdateSelectedPoolProfile(_poolProfile.PoolName);
                }

                // Card order: dropdown, test-your-water, optional latest result, history, pool
                // details, reminders, care tips.
                var newItems = new ObservableCollection<BaseCellViewModel>
                {
                    (BaseCellViewModel) _poolProfilesDropdown
                };

                newItems.Add(_testYourWaterCell);
                if (chemicalList != null)
                {
                    waterTestCellViewModel = new HomescreenWaterTestCellViewModel(chemicalList,
                        DoViewTreatmentPlan, response.TestForProfileIsStoreTest(_poolProfile.Id), _poolProfile.PoolName, response.TestLocalTimeForProfile(_poolProfile.Id), response.TestResultIdForForProfile(_poolProfile.Id));
                    newItems.Add(waterTestCellViewModel);
                }

                newItems.Add(_myPoolHistoryCell);
                newItems.Add(_poolProfileAccountItemCellViewModel);
                newItems.Add(_notificationsAccountItemCellViewModel);
                newItems.Add(_poolCareTipsCellViewModel);

                // Assigning a new collection replaces the whole list at once rather than editing
                // the current one.
                ListItems = newItems;
            });
        }

        private async Task<bool> GuestHasWaterTest()
        {
            // Guest data comes from GuestService, with the cached guest profile used for the
            // chemical list.
            var guestPoolProfile = await GuestService.GetCachedPoolProfileAsync();
            var response = await GuestService.GetHomePageDataAsync();
            var tests = response.GetTestsForGuest();
            var chemicalList = response.GetGuestChemicalList(guestPoolProfile);

            if (chemicalList != null)
            {
                waterTestCellViewModel = new HomescreenWaterTestCellViewModel(chemicalList,
                    DoViewTreatmentPlan, false, guestPoolProfile.PoolName, response.TestLocalTimeForGuest(), null);
            }

            // True exactly when the result card was built above.
            return chemicalList != null;
        }
    }
}
