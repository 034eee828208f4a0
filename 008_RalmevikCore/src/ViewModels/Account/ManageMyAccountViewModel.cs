/*
 * Builds the account management menu: personal-settings links, notification settings, a
 * personal-store section, a support header and a logout row. Each time the view appears,
 * ReloadDataAsync reads a remote-config flag, awaits GetStoreInfo to load the customer's store
 * into _myStore, and replaces ListItems. _myStore is the state these methods share. GetStoreInfo
 * sets it, the store-details row passes it to the detail screen, and RemoveMyStore clears it, on
 * the customer record or on the device, before reloading. Logout asks for confirmation, logs out,
 * and closes the screen only after a successful logout.
 */
using System.Threading.Tasks;
using Acr.UserDialogs;
using Flurl.Http;
using Ralmevik.Core.Services;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

using System.Collections.Generic;
using MvvmCross.Logging;
using Ralmevik.Core.ViewModels.StoreLocator;
using Constants = Ralmevik.Core.Tools.Constants;


namespace Ralmevik.Core.ViewModels.Account
{
    public class ManageMyAccountViewModel : BaseListViewModel
    {
        /// <summary>
        /// Holds the last store loaded. Only GetStoreInfo sets it, and only with a non-null result.
        /// RemoveMyStore sets it back to null.
        /// </summary>
        private Ralmevik.DTO.Salesforce.Store _myStore;

        public override bool HandleSelection => true;


        public ManageMyAccountViewModel(IAggregatedServices aggregatesServices) : base(aggregatesServices)
        {
            ViewTitle = Strings.ManageMyAccount;
            TableBackgroundColor = Colors.LightGrayBackgroundColor;
        }

        /// <summary>
        /// Reloads on every appearance, so changes made on screens opened from here, such as a new
        /// store, show on return.
        /// </summary>
        public override async void ViewAppearing()
        {
            base.ViewAppearing();

            await ReloadDataAsync();
        }

        private Task NavigateToAssistantSettings(System.Type viewModelType) => NavigationService.Navigate(viewModelType);

        /// <summary>
        /// Reads the flag first, then awaits GetStoreInfo so that _myStore is current before the
        /// store rows are chosen.
        /// </summary>
        protected override async Task ReloadDataAsync()
        {            
            await GetFromApi(async () =>
            {
                var isManageMyStoreEnabled = await FirebaseRemoteConfigService.GetConfigurationBoolValueAsync(ConfigConstants.ManageMyStore);

                await GetStoreInfo();

                var items = new List<BaseCellViewModel>
                {
                    new TextHeaderCellViewModel(Strings.PersonalSettings.ToUpper()),
                    new TextRightArrowCellViewModel(Strings.Edit_Profile, DoGoToEditProfile),
                    new TextRightArrowCellViewModel(Strings.AssistantSettings_UpperCase, DoGoToAssistantSettings),
                    new TextRightArrowCellViewModel(Strings.Manage_Address_Book, DoGoToAddressBook),
                    new TextRightArrowCellViewModel(Strings.PaymentMethods, DoGoToWallet),
                    new TextRightArrowCellViewModel(Strings.Transaction_History, DoGoToTransactionHistory),
                    new TextRightArrowCellViewModel(Strings.Perks_Transaction_History, DoGoToPerksTransactionHistory),
                    new TextHeaderCellViewModel(Strings.AppSettings.ToUpper()),
                    new TextRightArrowCellViewModel(Strings.NotificationSettings, GoToViewModel<NotificationSettingsViewModel>),
                };

                // Store section cases: no store gives a find-a-store button. A store with an Id
                // gives its header card and a details link. A store with an empty Id gives the
                // find-a-store button. Both non-null cases add the edit row only when the remote
                // flag is on, and always add the remove row.
                if (_myStore != null)
                {
                    items.Add(new TextHeaderCellViewModel(Strings.MyPersonalStore));

                    if (!string.IsNullOrEmpty(_myStore.Id))
                    {
                        items.Add(new StoreDetailHeaderCellViewModel(_myStore, false, false, 0, string.Empty, string.Empty, true, false, true));
                        items.Add(new TextRightArrowCellViewModel(Strings.View_Store_Details, DoGoToMyStoreDeatils));
                    }
                    else
                    {
                        items.Add(new LabelButtonCellViewModel(Strings.FindYourStoreSubtext, Strings.FindAStore, NavigateToStoreLocatorCommand));
                    }

                    if (isManageMyStoreEnabled)
                        items.Add(new TextRightArrowCellViewModel(Strings.Edit_My_Store, GoToViewModel<SelectMyStoreLocatorViewModel>));

                    items.Add(new TextRightArrowCellViewModel(Strings.Remove_My_Store, RemoveMyStore));
                }
                else
                {
                    items.Add(new TextHeaderCellViewModel(Strings.MyPersonalStore));
                    items.Add(new LabelButtonCellViewModel(Strings.FindYourStoreSubtext, Strings.FindAStore, NavigateToStoreLocatorCommand));
                }

                items.Add(new TextHeaderCellViewModel(Strings.MoreFromRalmevikSupport));
                // The logout row runs the lazily created LogoutCommand, so it follows the same
                // confirm-then-logout path as any other caller of the command.
                items.Add(new TextCenterCellViewModel(Strings.LogoutUpperCase, LogoutCommand.ExecuteAsync));

                // The whole list is replaced on each reload rather than edited in place.
                ListItems = new MvxObservableCollection<BaseCellViewModel>(items);
            }, true, null, null, null);
        }

        private Task NavigateToStoreLocatorCommand() => GoToViewModel<StoreLocatorTabViewModel>();

        /// <summary>
        /// Generic navigation used for rows that record no analytics event.
        /// </summary>
        private Task GoToViewModel<TViewModel>() where TViewModel : IMvxViewModel => NavigationService.Navigate<TViewModel>();

        private Task DoGoToAssistantSettings() => NavigationService.Navigate<AssistantSettingsViewModel>();
        private Task DoGoToEditProfile() => NavigationService.Navigate<EditProfileViewModel>();
        /// <summary>
        /// Each tracked row records a "Click" event with its own analytics tag before navigating.
        /// </summary>
        private Task DoGoToAddressBook()
        {
            TrackEvent("Click", AnalyticsHelper.AddressBookEvent);

            return NavigationService.Navigate<AddressListViewModel>();
        }

        private Task DoGoToWallet()
        {
            TrackEvent("Click", AnalyticsHelper.PaymentMethodsEvent);
            return NavigationService.Navigate<PaymentMethodsViewModel>();
        }

        private Task DoGoToTransactionHistory()
        {
            TrackEvent("Click", AnalyticsHelper.TransactionsEvent);
            return NavigationService.Navigate<TransactionListViewModel>();
        }

        private Task DoGoToPerksTransactionHistory()
        {
            TrackEvent("Click", AnalyticsHelper.PerksTransactionsEvent);
            return NavigationService.Navigate<PerksTransactionHistoryListViewModel>();
        }

        /// <summary>
        /// Passes _myStore as the navigation parameter. This row is added only when _myStore has a
        /// non-empty Id.
        /// </summary>
        private Task DoGoToMyStoreDeatils()
        {
            TrackEvent("Click", AnalyticsHelper.MyStoreDetailsEvent);
            return NavigationService.Navigate(typeof(StoreDetailViewModel), _myStore);
        }

        private IMvxAsyncCommand _logoutCommand;

        /// <summary>
        /// Created on first access and cached, so every access returns the same command instance.
        /// </summary>
        public IMvxAsyncCommand LogoutCommand => _logoutCommand ??
                                                (_logoutCommand =
                                                    new MvxAsyncCommand(DoLogoutAsync));

        /// <summary>
        /// Returns without any network call if the user declines. On confirm, logout runs first,
        /// then the event is tracked and, the busy state over, the screen closes.
        /// </summary>
        private async Task DoLogoutAsync()
        {
            var shouldLogout =
                    await UserDialogs.ConfirmAsync(Strings.Are_you_sure_you_want_to_sign_out_, Strings.Sign_Out_,
                        Strings.Yes, Strings.No);

            if (!shouldLogout)
            {
                return;
            }

            // Set only when the lambda reaches its end. If LogoutAsync throws, the flag stays
            // false and the screen stays open.
            var loggedOut = false;
            await GetFromApi(async () =>
            {
                await AuthenticationService.LogoutAsync();
                TrackEvent("Click", AnalyticsHelper.LogoutEvent);
                loggedOut = true;
            });
            // Closed once the busy state has ended: a closed screen's view no longer hears it.
            if (loggedOut)
                await NavigationService.Close(this);
        }

        /// <summary>
        /// Wraps the store lookup in its own GetFromApi call. An HTTP failure is logged and leaves
        /// _myStore unchanged, and an empty store id skips the network call entirely.
        /// </summary>
        private async Task GetStoreInfo()
        {
            await GetFromApi(async () =>
            {
                try
                {
                    // The customer's store is their default pickup store when signed in, else the
                    // one kept on the device.
                    var storeId = SessionProvider.IsUserLoggedIn
                        ? SessionProvider.Session.Customer.CDefaultPickupStore
                        : Settings.MyStoreId;

                        // For example, a signed-in customer whose CDefaultPickupStore is empty
                        // gets a null store, so _myStore keeps whatever it held before.
                        var store = string.IsNullOrEmpty(storeId) ? null : await StoreLocatorService.GetStoreAsync(storeId);

                        if (store != null)
                        {
                            _myStore = store;
                        }
                }
                catch (FlurlHttpException ex)
                {
                    Logger.Error(ex);
                }
            });
        }

        /// <summary>
        /// With no store loaded, shows an error prompt and changes nothing, whichever button is
        /// pressed. With a store loaded and OK pressed, the store reference is cleared on the
        /// customer record or on the device. It then alerts, clears _myStore, reloads the list and
        /// records the removal event.
        /// </summary>
        private async Task RemoveMyStore()
        {
            await GetFromApi(async () =>
            {
                var title = string.Empty;
                var message = string.Empty;

                if (_myStore == null)
                {
                    title = Strings.Error;
                    message = Strings.No_serching_store;
                }
                else
                {
                    title = Strings.Confirmation;
                    message = $"You have selected 'Remove My Store'. \n\nIf you remove your Primary Store, you won't be able to order or pick up your Subscriptions, Pickup Orders, or pick up a Mail In Rebate check. \n\nManually remove store?";
                }

                var okConfirmation = await UserDialogs.ConfirmAsync(message, title, Strings.OK, Strings.Cancel);

                //acknowledged the message was 'ok' and there is a store in cache
                if (okConfirmation && _myStore != null)
                {
                    // Signed-in users keep the store on their customer record. Signed-out users
                    // keep it only in local settings.
                    if (SessionProvider.IsUserLoggedIn)
                    {
                        var customer = SessionProvider.Session.Customer;
                        customer.CDefaultPickupStore = string.Empty;
                        // The customer returned by the update replaces the session's copy, so
                        // later reads of CDefaultPickupStore see the empty value.
                        customer = await CustomerService.UpdateCustomerAsync(customer);
                        await SessionProvider.UpdateSessionCustomer(customer);
                    }
                    else
                    {
                        Settings.MyStoreId = null;
                    }
                    await UserDialogs.AlertAsync(message, Strings.Successful, Strings.Return);
                    // Cleared before reloading because GetStoreInfo only assigns non-null stores.
                    // Without this line the removed store would stay on screen.
                    _myStore = null;
                    await ReloadDataAsync();

                    //set Firebase event
                    TrackEvent("RemoveMyStore", AnalyticsHelper.RemoveMyStoreEvent);
                }
            }, true);
        }
    }
}
