/*
 * Lets the user choose which pool profile a voice assistant shortcut tests, with titles for Siri
 * on iOS and Google Assistant on other platforms. Initialize loads the current default profile and
 * the home page's profile list. It then builds one dropdown preselected by the default's pool name
 * and weakly subscribes to its SelectedIndex. Each change makes the profile at that index the
 * default through HomeService. ViewDestroy disposes the subscription, and CloseCommand dismisses
 * the modal.
 */
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Commands;
using Ralmevik.DTO;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Strings = Ralmevik.Core.Tools.Strings;
using Ralmevik.Core.Routing.Presentation;
using System;
using Ralmevik.Core.Tools.Extensions;
using MvvmCross.WeakSubscription;
using System.ComponentModel;
using System.Linq.Expressions;
using Ralmevik.Core.Interfaces;
using Ralmevik.DTO.Responses;

namespace Ralmevik.Core.ViewModels.Account
{
    public class AssistantSettingsViewModel : BaseListViewModel
    {
        private IMvxAsyncCommand _closeCommand;
        public IMvxAsyncCommand CloseCommand
        {
            get
            {
                _closeCommand = _closeCommand ?? new MvxAsyncCommand(DoCloseAsync);
                return _closeCommand;
            }
        }

        private DropDownCellViewModel _poolProfileDropDown;
        private IDisposable _profileChangedSubscription;
        private List<PoolProfile> _profiles;
        private string _dropDownTitle;

        public AssistantSettingsViewModel(IAggregatedServices services) : base(services)
        {
            // Every platform other than iOS gets the Google Assistant strings.
            bool isAppleDevice = DeviceInfo.Platform == DevicePlatform.iOS;

            ViewTitle = isAppleDevice ? Strings.Siri_Shortcut_Settings : Strings.Google_Assistant_Shortcut_Settings;
            _dropDownTitle = isAppleDevice ? Strings.Which_Pool_Should_Siri_Test : Strings.Which_Pool_Should_Google_Test;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            await GetFromApi(async () =>
            {
                var result = await HomeService.GetDefaultPoolProfileAsync();

                var homePage = await HomeService.GetHomePageDataAsync(false);
                // A null profile list becomes an empty list, so the Select below has something to
                // enumerate.
                homePage.PoolProfile = homePage.PoolProfile?.SanitizeAndLogPoolProfileErrors(Logger,
                    SessionProvider.Session.Customer.Email, SessionProvider.Session.Customer.CRelateCustomerID) ?? new List<PoolProfile>();
                // The dropdown is built from this same list in the same order, which is what lets
                // SelectedIndex index back into _profiles.
                _profiles = homePage.PoolProfile;

                // When no default profile is returned, null is passed as the selection.
                _poolProfileDropDown = DropDownCellViewModel.OptionalDropdown(_dropDownTitle, _profiles.Select(x => x.PoolName), result?.PoolName);
                _profileChangedSubscription = _poolProfileDropDown.WeakSubscribe(() => _poolProfileDropDown.SelectedIndex, OnPoolProfileChanged);
            });

            ListItems = new ObservableCollection<BaseCellViewModel>
            {
                _poolProfileDropDown
            };
        }

        /// <summary>
        /// An event handler, hence async void; it records the analytics event before persisting the
        /// new default.
        /// </summary>
        private async void OnPoolProfileChanged(object sender, PropertyChangedEventArgs e)
        {
            TrackEvent("Click", AnalyticsHelper.WaterTestSelectPool);
            var profile = _profiles[_poolProfileDropDown.SelectedIndex];
            await GetFromApi(async () =>
            {
                await HomeService.SetAsDefaultAsync(profile.Id);
            });
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            base.ViewDestroy(viewFinishing);

            // Disposing stops further SetAsDefaultAsync calls after the view is gone.
            _profileChangedSubscription?.Dispose();
            _profileChangedSubscription = null;
        }

        private Task DoCloseAsync()
        {
            // Closes through a presentation hint for modals rather than closing this view model
            // directly.
            return NavigationService.ChangePresentation(new CloseModalPresentationHint());
        }

    }
}
