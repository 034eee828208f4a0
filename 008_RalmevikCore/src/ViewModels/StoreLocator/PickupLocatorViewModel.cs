/*
 * Store picker for in-store pickup of one item; it takes an ItemPickupParameter and closes with a
 * SelectedStoreAvailability. Prepare has to run first, because Initialize, both downloads and cell
 * creation all read _parameter. The nearby search asks for the item's availability and keeps only
 * stores with pickup enabled that can hand it over today or where the item's ATS is not zero. The
 * single-store lookup applies a similar filter. A preselected store that is not the user's my
 * store gets its availability fetched in Initialize and is appended to the list. Tapping a cell
 * unselects the previous one, asks for a row reload and closes with the chosen availability.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Models;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools.Helpers;
using MvvmCross.ViewModels;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Services;
using Ralmevik.Core.Interfaces;
using Xamarin.Essentials;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.StoreLocator
{
    /// <summary>
    /// Select a store to pickup your product in the stores
    /// </summary>
    public class PickupLocatorViewModel : BaseStoreLocatorListViewModel, IMvxViewModel<ItemPickupParameter, SelectedStoreAvailability>
    {
        #region Properties

        /// <summary>
        /// Set in Prepare and read by Initialize, the downloads, InsertCells and
        /// CreateCellViewModel.
        /// </summary>
        private ItemPickupParameter _parameter;
        /// <summary>
        /// Availability of the parameter's preselected store, fetched in Initialize and used only
        /// by InsertCells; it stays null when no store was preselected.
        /// </summary>
        private Store _selectedStoreWithAvailability;
        #endregion
        #region Constructors
        public PickupLocatorViewModel(IAggregatedServices aggregatesServices)
            : base(aggregatesServices,
                Tools.Strings.ProductAvailabilityByStore)
        {
        }
        #endregion
        #region Overrides
        public override async Task Initialize()
        {
            await base.Initialize();

            if (_parameter.SelectedStore != null)
            {
                _selectedStoreWithAvailability = await StoreLocatorService.GetProductAvailabilityByStoreIdAsync(_parameter.SelectedStore.Id,
                                                                                                                _parameter.Item.Id);
            }
        }

        protected override async Task<Store> DownloadStoreResultAsync(string storeId)
        {
            var result = await StoreLocatorService.GetProductAvailabilityByStoreIdAsync(storeId, _parameter.Item.Id);
            // Returns null to drop the store when pickup is disabled, or when it has no
            // availability and the item's ATS is exactly 0. Example: pickup on, availability null,
            // Ats 3 gives the store; a null Ats also keeps it, since null == 0 is false.
            if(!result.EnableBopis || (result.Availability == null && _parameter.Item.Inventory?.Ats == 0))
            {
                return null;
            }
            return result;
        }

        protected async override Task<StoreResult> DownloadStoreResultAsync(Location position, double? maxDistance)
        {
            // The request uses fixed values: miles, a 50-unit radius and at most 25 stores.
            var result = await StoreLocatorService.GetStoreProductAvailabilityAsync(_parameter.Item.Id, 
                                                                                position.Latitude, 
                                                                                position.Longitude, 
                                                                                distanceUnit:"mi", 
                                                                                maxDistance: 50, 
                                                                                count:25);

            var availableStores = new List<Store>();
            // A null response or null Data iterates an empty list.
            foreach (var storeItem in result?.Data ?? new List<Store>())
            {
                if (storeItem.EnableBopis)
                {
                    var storeAvailability = storeItem.Availability;
                    // Keeps the store if it can pick up today or the ATS is not 0. A null
                    // Inventory or Ats also passes, since null != 0 is true. Only availability
                    // null plus Ats 0 excludes it.
                    if ((storeAvailability?.CanPickupToday() ?? false) || _parameter.Item.Inventory?.Ats != 0)
                    {
                        availableStores.Add(storeItem);
                    }
                }
            }

            // A null response is replaced with an empty result, so the caller gets zero counts
            // instead of null.
            result = result ?? new StoreResult();
            result.Data = availableStores;
            // Total and Count are overwritten with the filtered size; for example, 25 returned
            // with 10 eligible gives 10 for both.
            result.Total = result.Data.Count;
            result.Count = result.Total;
            return result;
        }
        #endregion

        #region Private methods
        private Task SelectStoreAsync(SelectedStoreAvailability storeAvailability)
        {
            PickupStoreCellViewModel previousStore = null;
            // The previous cell is looked up only when the tapped store differs from the
            // preselected one.
            if (storeAvailability.Store.Id != _parameter.SelectedStore?.Id)
            {
                // The earlier choice is the first pickup cell flagged IsMyStore.
                previousStore = ListItems
                    .OfType<PickupStoreCellViewModel>()
                    .FirstOrDefault(x => x.IsMyStore);
            }

            var indexItemRefresh = -1;

            if (previousStore != null)
            {
                previousStore.UnSelect();
                indexItemRefresh = ListItems.IndexOf(previousStore);
            }

            // A reload is raised only when that cell was found in ListItems.
            if (indexItemRefresh >= 0)
            {
                this.reloadRequest.Raise(new ReloadRowsArgs(new int[] { indexItemRefresh }));
            }

            // Closing hands the chosen availability back to the screen that awaited this
            // navigation.
            return NavigationService.Close(this, storeAvailability);
        }
        #endregion

        #region Commands

        public Task Cancel()
        {
            // Cancel closes with a null result.
            return NavigationService.Close(this, default(SelectedStoreAvailability));
        }
        #endregion
        protected override List<BaseStoreCellViewModel> InsertCells()
        {
            // With no preselected store, or when it is already the my store, the base list is used
            // unchanged.
            if (_parameter.SelectedStore == null || SessionProvider.GetMyStoreId() == _parameter?.SelectedStore?.Id)
            {
                return base.InsertCells();
            }

            var collection = base.InsertCells();
            // The preselected store's cell is appended only when that store has pickup enabled. It
            // uses the availability from Initialize and is flagged as my store.
            if(_parameter.SelectedStore?.EnableBopis ?? false)
            {
                collection.Add(CreateCellViewModel(_selectedStoreWithAvailability,
                                                   CurrentLocation,
                                                   true));
            }
            return collection;
        }

        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public void Prepare(ItemPickupParameter parameter)
        {
            _parameter = parameter;
        }
        public override void ViewDestroy(bool viewFinishing = true)
        {
            // The completion source is handled before the base teardown runs.
            this.ViewDestroyHandleCompletionSource(viewFinishing);
            base.ViewDestroy(viewFinishing);
        }

        protected override BaseStoreCellViewModel CreateCellViewModel(Store store, Location location, bool isMyStore = false)
        {
            // A cell is selected when its id matches the preselected store; the pickup-today flag
            // is false when the store has no availability.
            return new PickupStoreCellViewModel(store,
                                                location,
                                                SelectStoreAsync,
                                                store.Id == _parameter.SelectedStore?.Id,
                                                store.Availability?.CanPickupToday() ?? false);
        }
    }
}
