/*
 * Store-locator form of the map binding. Each store cell becomes a pin at its coordinates, with
 * its own icon for the user's store, and its info window shows a StoreCallout. After markers are
 * added, and unless the user has dragged the camera, the camera animates to a centre computed from
 * the new items, using CalculatedZoom from the base class.
 */
using System;
using System.Collections;
using Android.App;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Views;
using Ralmevik.Core.ViewModels.StoreLocator;
using Ralmevik.Droid.CustomViews;
using MvvmCross.Binding.Extensions;
using Ralmevik.Core.Tools.Helpers;

namespace Ralmevik.Droid.Bindings
{
    public class StoreLocatorMapViewDataBindingSource : BaseMapViewDataBindingSource
    {
        public const float DefaultZoomLevel = 10f;

        public StoreLocatorMapViewDataBindingSource(SupportMapFragment fragment, Activity context, Action<GoogleMap> onMapReady = null) : base(fragment, context, onMapReady)
        {
        }

        protected override MarkerOptions CreateAnnotation(object item)
        {
            var markerOptions = new MarkerOptions();

            // Items that are not store cells get a MarkerOptions with no position or icon set.
            if (item is BaseStoreCellViewModel markerItem)
            {
                var icon = markerItem.IsMyStore
                    ? Resource.Drawable.Map_Pin_Store_2
                    : Resource.Drawable.store_locator_store_marker_unselected;

                markerOptions.SetPosition(
                    new LatLng(
                        markerItem.Latitude,
                        markerItem.Longitude
                    )
                );

                markerOptions.SetIcon(
                    BitmapDescriptorFactory.FromResource(icon)
                );
            }

            return markerOptions;
        }

        public override View GetInfoContents(object item, Marker marker)
        {
            View view = null;

            if (item is BaseStoreCellViewModel markerItem)
            {
                view = new StoreCallout(_context, markerItem).View;
            }

            // A null view lets the map fall back to its default info window.
            return view;
        }

        protected override void AddAnnotations(IEnumerable newItems)
        {
            // Markers are added first; the framing below only moves the camera.
            base.AddAnnotations(newItems);

            if (!_userDraggedCamera)
            {
                var mapViewBuilder = new LatLngBounds.Builder();
                var hasVisibleStore = false;

                // Count and ElementAt enumerate the collection. The bounds branch runs for any
                // non-empty batch except one made of a single "my store" cell. Example: visible
                // stores at (40, −80) and (42, −82) give the centre (41, −81).
                if (newItems != null && newItems.Count() != 0 &&
                    !(newItems.Count() == 1 && newItems.ElementAt(0) is BaseStoreCellViewModel cellViewModel && cellViewModel.IsMyStore))
                {
                    foreach (object markerItem in newItems)
                    {
                        if (markerItem is BaseStoreCellViewModel storeCellViewModel && storeCellViewModel.VisibleOnMap)
                        {
                            var latLng = new LatLng(storeCellViewModel.Latitude, storeCellViewModel.Longitude);
                            mapViewBuilder.Include(latLng);
                            hasVisibleStore = true;
                        }
                    }

                    // Only the centre of the bounds is used; the zoom comes from CalculatedZoom.
                    // If no visible store was included, the camera is not moved.
                    if (!hasVisibleStore)
                        return;
                    var cameraPosition = new CameraPosition.Builder()
                        .Target(mapViewBuilder.Build().Center)
                        .Zoom(this.CalculatedZoom)
                        .Build();
                    var cameraUpdate = CameraUpdateFactory.NewCameraPosition(cameraPosition);

                    _mapView.AnimateCamera(cameraUpdate);
                    return;
                }

                // An empty batch, or a lone "my store" cell, centres on the collection's own
                // Position when it is a MapViewObservableCollection, and otherwise on the location
                // from SetCurrentPosition; with neither, the camera stays put.
                var current = (newItems as MapViewObservableCollection<Ralmevik.Core.ViewModels.Cells.BaseCellViewModel>)
                              ?.Position ?? this._currentLocation;

                if (current == null)
                    return;

                // With only one point included, the bounds centre is that point itself.
                mapViewBuilder.Include(new LatLng(current.Latitude, current.Longitude));

                var mostUpdated = new CameraPosition.Builder()
                    .Target(mapViewBuilder.Build().Center)
                    .Zoom(this.CalculatedZoom)
                    .Build();

                var update = CameraUpdateFactory.NewCameraPosition(mostUpdated);

                _mapView.AnimateCamera(update);
            }
        }

    }
}
