using System.Collections.Generic;
using System.Linq;
using CoreLocation;
using MapKit;
using Ralmevik.Core.ViewModels;
using Ralmevik.Core.ViewModels.StoreLocator;
using UIKit;

namespace Ralmevik.iOS.Tools.Bindings
{
    /// <summary>
    /// The map delegate of a store locator:
    /// a pin per store of the view model's list that is shown on the map, titled with the store's
    /// name and distance, the map moved to show them; selecting a pin runs the view model's
    /// annotation command with its store.
    /// </summary>
    public class StoreLocatorMapViewDelegateSource : MKMapViewDelegate
    {
        private readonly BaseStoreLocatorViewModel _viewModel;
        private readonly Dictionary<IMKAnnotation, BaseStoreCellViewModel> _stores = new Dictionary<IMKAnnotation, BaseStoreCellViewModel>();

        public StoreLocatorMapViewDelegateSource(BaseStoreLocatorViewModel viewModel, UIViewController controller)
        {
            _viewModel = viewModel;
            var map = FindMap(controller?.View);
            if (map == null)
                return;

            map.RemoveAnnotations(map.Annotations);
            foreach (var store in viewModel?.ListItems?.OfType<BaseStoreCellViewModel>().Where(s => s.VisibleOnMap) ?? Enumerable.Empty<BaseStoreCellViewModel>())
            {
                var annotation = new MKPointAnnotation
                {
                    Title = store.Store?.Name,
                    Subtitle = store.DistanceInMiles,
                };
                annotation.SetCoordinate(new CLLocationCoordinate2D(store.Latitude, store.Longitude));
                _stores[annotation] = store;
                map.AddAnnotation(annotation);
            }
            // The map moves to show the listed stores' pins.
            map.ShowAnnotations(map.Annotations, false);
        }

        /// <summary>The map view in the controller's view tree.</summary>
        private static MKMapView FindMap(UIView view)
        {
            if (view == null)
                return null;
            if (view is MKMapView map)
                return map;
            foreach (var subview in view.Subviews)
            {
                var found = FindMap(subview);
                if (found != null)
                    return found;
            }
            return null;
        }

        public override void DidSelectAnnotationView(MKMapView mapView, MKAnnotationView view)
        {
            if (view?.Annotation != null && _stores.TryGetValue(view.Annotation, out var store))
                _viewModel?.MapViewAnnotationClicked?.Execute(store);
        }
    }
}
