/*
 * Store picker used to set the user's my store; it takes the current store id and closes with the
 * chosen Store. A cell tap (after that cell's confirmation) and a map annotation tap both end in
 * OnSelectedAsync. That method unselects the old my-store cell, raises row reloads, saves the
 * choice and closes. A logged-in user's choice goes to the customer's default pickup store through
 * the customer service; otherwise it goes to local settings. Exceptions while saving are logged
 * and swallowed, so the picker still closes.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Helpers;
using MvvmCross.ViewModels;
using Ralmevik.Core.Services;
using System.Linq;
using Ralmevik.DTO.Salesforce;
using Ralmevik.Core.Tools.Extensions;

namespace Ralmevik.Core.ViewModels.StoreLocator
{
    public class SelectMyStoreLocatorViewModel : BaseStoreLocatorViewModel, IMvxViewModel<string, Store>
    {
        /// <summary>
        /// Id of the current my store: set by Prepare, updated after each selection, and empty when
        /// there is none.
        /// </summary>
        private string _currentStoreId = string.Empty;

        public SelectMyStoreLocatorViewModel(IAggregatedServices services)
            : base(services, Strings.SelectMyStore)
        {
        }

        private async Task HandleMyStore(string id)
        {
            try
            {
                if (SessionProvider.IsUserLoggedIn)
                {
                    var customer = SessionProvider.Session.Customer;
                    // The session's customer is changed before the update call, then replaced in
                    // the session by what the service returns.
                    customer.CDefaultPickupStore = id;
                    await GetFromApi(async () =>
                    {
                        customer = await CustomerService.UpdateCustomerAsync(customer);
                        await SessionProvider.UpdateSessionCustomer(customer);
                    });
                }
                else
                {
                    // A guest's choice is kept only in local settings.
                    Settings.MyStoreId = id;
                }

                // An empty id counts as a removal event; any other id counts as setting the store.
                TrackEvent("Click", string.IsNullOrEmpty(id) ? AnalyticsHelper.RemoveMyStoreEvent : AnalyticsHelper.SetMyStoreEvent);
            }
            catch (Exception e)
            {
                // Errors are only logged, so OnSelectedAsync goes on to close the screen.
                Logger.Error(e);
            }
        }

        private async Task OnSelectedAsync(Store store)
        {
            var previousStoreSelectedIndex = -1;
            var collection = ListItems.OfType<SelectStoreCellViewModel>();
            // The old my-store cell is looked up only when a current id exists.
            if (!string.IsNullOrEmpty(_currentStoreId))
            {
                //Get Index for Update the previous selected store
                var previousMyStore = collection
                    .FirstOrDefault(x => x.IsMyStore);
                previousStoreSelectedIndex = ListItems.IndexOf(previousMyStore);
                previousMyStore?.UnSelect();
            }

            //Get Index for Update the clicked store
            var selectedMyStore = collection.FirstOrDefault(x => x.Store == store);
            var currentStoreSelected = ListItems.IndexOf(selectedMyStore);
            if (currentStoreSelected > 0)
            {
                reloadRequest.Raise(new ReloadRowsArgs(new int[] { currentStoreSelected }));
            }

            // The choice is saved before _currentStoreId is updated and before the screen closes.
            await HandleMyStore(store.Id);
            _currentStoreId = store.Id;

            if (previousStoreSelectedIndex > 0)
            {
                reloadRequest.Raise(new ReloadRowsArgs(new int[] { previousStoreSelectedIndex }));
            }

            // Closes with the store, which BaseProductSearchViewModel.SelectStoreAsync receives as
            // its result.
            await NavigationService.Close(this, store);
        }

        protected override BaseStoreCellViewModel CreateCellViewModel(Store store, Xamarin.Essentials.Location location, bool isMyStore = false)
        {
            // Each cell gets OnSelectedAsync as its callback, so cell taps share the annotation's
            // save-and-close path.
            return new SelectStoreCellViewModel(UserDialogs,
                                                store,
                                                location,
                                                OnSelectedAsync,
                                                isMyStore);
        }

        protected override Task DoHandleAnnotationClicked(BaseStoreCellViewModel storeCell)
        {
            // The annotation path calls OnSelectedAsync directly, without the cell's confirmation
            // dialog.
            return OnSelectedAsync(storeCell.Store);
        }

        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public void Prepare(string parameter)
        {
            // Receives the id passed by the opener, which is an empty string when no store is
            // selected.
            _currentStoreId = parameter;
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            this.ViewDestroyHandleCompletionSource(viewFinishing);
            base.ViewDestroy(viewFinishing);
        }
    }
}
