/*
 * Detail screen for the one Store given in Prepare. Each time the view appears, the list is
 * rebuilt. It starts with a location cell wired to the set-my-store, remove-my-store and
 * directions callbacks. Contact and hours cells are added only when phone and hours are non-empty.
 * The my-store flag is read from the same places HandleMyStore writes: the customer's default
 * pickup store when logged in, else local settings.
 */
using System.Threading.Tasks;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Helpers;
using MvvmCross.Commands;
using Ralmevik.Core.ViewModels.Cells;
using System.Collections.ObjectModel;
using Ralmevik.Core.Services;
using System;
using Ralmevik.Core.Interfaces;
using Ralmevik.DTO.Salesforce;
using Xamarin.Essentials;

namespace Ralmevik.Core.ViewModels.StoreLocator
{
    public class StoreDetailViewModel : BaseListViewModel<Store>
    {
        private Store _store;
        private IMvxAsyncCommand _callStoreCommand;

        public IMvxAsyncCommand CallStoreCommand
        {
            // Created on first read and cached, so the contact cell and bindings share one
            // command.
            get { return _callStoreCommand ?? (_callStoreCommand = new MvxAsyncCommand(CallStore)); }
        }

        public StoreDetailViewModel(IAggregatedServices services)
            : base(services)
        {
            ViewTitle = Strings.Store_Details;
        }

        public override void Prepare(Store parameter)
        {
            _store = parameter;
        }

        /// <summary>
        /// This is async void because it overrides a void method. The rebuild happens on every
        /// appearance, so the my-store flag shows changes made on other screens.
        /// </summary>
        public async override void ViewAppearing()
        {
            base.ViewAppearing();
            await GetFromApi(() =>
            {
                ObservableCollection<BaseCellViewModel> items = new ObservableCollection<BaseCellViewModel>();

                //Obtenemos el identificador de la tienda del consumidor
                string myStoreId = string.Empty;
                // The customer is read only when the session exists, the user is logged in and the
                // customer is non-null; otherwise the local setting is used.
                if (SessionProvider.Session != null && SessionProvider.IsUserLoggedIn &&
                    SessionProvider.Session.Customer != null)
                    myStoreId = SessionProvider.Session.Customer.CDefaultPickupStore;
                else
                    myStoreId = Tools.Helpers.Settings.MyStoreId;
                //Se obtiene el valor que determina si el elemento es Mi tienda o no.
                bool isMyStore = _store.Id == myStoreId;
                //Se envia la tienda como parametro y la asignación de Mi tienda.
                items.Add(new StoreLocationCellViewModel(_store, SetMyStore, RemoveMyStore, GetDirections, isMyStore));

                if (!string.IsNullOrEmpty(_store.Phone))
                    items.Add(new ContactStoreCellViewModel(_store.Phone, CallStoreCommand));
                if (!string.IsNullOrEmpty(_store.StoreHours))
                    items.Add(new HoursCollectionCellViewModel(_store.StoreHours));

                // ListItems is assigned once the whole collection is built.
                this.ListItems = items;

                // The lambda itself does no awaiting, so it returns a completed task.
                return Task.CompletedTask;
            });
        }

        /// <summary>
        /// Return true if the operation finished successfully
        /// </summary>
        private Task<bool> SetMyStore(Store myStore)
        {
            // Saves this store's id as the my store and reports success.
            return HandleMyStore(myStore.Id);
        }

        /// <summary>
        /// Return true if the operation finished successfully
        /// </summary>
        private Task<bool> RemoveMyStore()
        {
            // An empty id marks removal in HandleMyStore and in its analytics event.
            return HandleMyStore(string.Empty);
        }

        /// <summary>
        /// Logic after the user press Set/Remove store for the current store
        /// </summary>
        /// <param name="id">Id store, empty if we are going to remove it</param>
        private async Task<bool> HandleMyStore(string id)
        {
            // Becomes true after the event is tracked; it stays false only when an exception
            // escapes the try block.
            bool result = false;
            try
            {
                if (SessionProvider.IsUserLoggedIn)
                {
                    var customer = SessionProvider.Session.Customer;
                    // The session's customer object is changed in place before being sent for
                    // update.
                    customer.CDefaultPickupStore = id;
                    await GetFromApi(async () =>
                                               {
                                                   customer = await CustomerService.UpdateCustomerAsync(customer);
                                                   await SessionProvider.UpdateSessionCustomer(customer);
                                               });
                }
                else
                {
                    Tools.Helpers.Settings.MyStoreId = id;
                }
                // An empty id tracks the removal event; any other id tracks the set event.
                TrackEvent("Click", string.IsNullOrEmpty(id) ? AnalyticsHelper.RemoveMyStoreEvent : AnalyticsHelper.SetMyStoreEvent);
                result = true;
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
            return result;
        }

        private Task GetDirections()
        {
            TrackEvent("Click", AnalyticsHelper.DirectionsEvent);
            // Opens platform navigation to the store's coordinates after tracking the directions
            // event.
            return PlatformService.NavigateToLocationAsync(_store.Latitude, _store.Longitude,
                Strings.Leslie);
        }

        private Task CallStore()
        {
            TrackEvent("Click", AnalyticsHelper.CallStoreEvent);
            // Calls the stored phone number; the contact cell that uses this command exists only
            // when the phone is non-empty.
            return PhoneCallHelper.MakePhoneCall(_store.Phone);
        }
    }
}
