/*
 * Adds the map interactions to the store list view model. Dragging the map shows a search button.
 * Searching a region converts the visible radius from meters to miles and reloads stores around
 * its center, which hides the button again. Subclasses decide what tapping a store pin does, and
 * switches between list and map views are tracked as analytics events.
 */
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Helpers;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.StoreLocator
{
    public abstract class BaseStoreLocatorViewModel : BaseStoreLocatorListViewModel
    {

        public IMvxCommand<MapViewRegionArgs> MapViewDraggedCommand => _mapViewDraggedCommand ?? (_mapViewDraggedCommand = new MvxCommand<MapViewRegionArgs>(DoHandleMapViewDragged));

        public IMvxCommand<BaseStoreCellViewModel> MapViewAnnotationClicked => _mapViewAnnotationClicked ?? (_mapViewAnnotationClicked = new MvxAsyncCommand<BaseStoreCellViewModel>(DoHandleAnnotationClicked));

        public IMvxCommand<MapViewRegionArgs> FindStoresInRegionCommand => _findStoresInRegionCommand ?? (_findStoresInRegionCommand = new MvxAsyncCommand<MapViewRegionArgs>(DoFindStoresInRegionCommand));

        protected BaseStoreLocatorViewModel(IAggregatedServices services, string title) : base(services, title) { }

        private IMvxCommand<MapViewRegionArgs> _mapViewDraggedCommand;
        private IMvxCommand<BaseStoreCellViewModel> _mapViewAnnotationClicked;
        private IMvxCommand<MapViewRegionArgs> _findStoresInRegionCommand;

        protected abstract Task DoHandleAnnotationClicked(BaseStoreCellViewModel arg);

        private Task DoFindStoresInRegionCommand(MapViewRegionArgs arg)
        {
            // The map reports its region radius in meters, but GetStoresAsync and the store
            // service work in miles.
            var distance = GeolocationHelpers.ConvertMetersToMiles(arg.Radius);
            return GetStoresAsync(arg.Position, radiusInMiles: distance);
        }

        private void DoHandleMapViewDragged(MapViewRegionArgs arg)
        {
            // Only reveals the button; no stores are loaded until FindStoresInRegionCommand runs.
            SearchButtonVisible = true;
        }

        public void TrackSegmentedControlValueChange(StoreLocatorSegment storeLocatorSegment)
        {
            // Any segment other than List is tracked as the map event.
            var eventKey = storeLocatorSegment == StoreLocatorSegment.List ? AnalyticsHelper.StoreLocatorListEvent : AnalyticsHelper.StoreLocatorMapEvent;
            TrackEvent("Click", eventKey);
        }
    }
}
