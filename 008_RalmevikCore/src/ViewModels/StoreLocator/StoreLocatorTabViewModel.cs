/*
 * Store locator tab whose cells and map annotations both open StoreDetailViewModel for their
 * store. Cell taps go through ShowDetail, given to each StoreCellViewModel as its callback.
 * Annotation taps go through DoHandleAnnotationClicked. Only the annotation path tracks the
 * StoreDetailsEvent click.
 */
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;

using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.Services;
using Xamarin.Essentials;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.StoreLocator
{
    /// <summary>
    /// Tab Store Locator View for customer to select store
    /// </summary>
    public class StoreLocatorTabViewModel : BaseStoreLocatorViewModel
    {
        public StoreLocatorTabViewModel(IAggregatedServices aggregatedServices)
            : base(aggregatedServices,
                    Strings.Locations)
        {

        }

        protected override BaseStoreCellViewModel CreateCellViewModel(Store store, Location location, bool isMyStore = false)
        {
            // ShowDetail is given to every cell, so a cell tap opens the detail screen without
            // tracking an event.
            return new StoreCellViewModel(store, location, ShowDetail, isMyStore);
        }

        private Task ShowDetail(Store store)
        {
            return NavigationService.Navigate<StoreDetailViewModel, Store>(store);
        }

        protected override Task DoHandleAnnotationClicked(BaseStoreCellViewModel storeCell)
        {
            // Tracked only for annotation taps, before the detail screen opens.
            TrackEvent("Click", AnalyticsHelper.StoreDetailsEvent);
            return NavigationService.Navigate<StoreDetailViewModel, Store>(storeCell.Store);
        }
    }
}
