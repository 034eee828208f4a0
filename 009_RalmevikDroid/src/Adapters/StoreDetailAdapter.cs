/*
 * Creates the store detail rows, two of which need special holders. The map row gets a holder that
 * drives a MapView, and the expandable row gets a holder that sets up a nested list. Both holders
 * wait for their first DataContextChanged event before reading the cell view model. The map holder
 * then redraws its marker whenever the cell's PinImage property changes.
 */
using System;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO;
using Ralmevik.Droid.Views.StoreLocator;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Plugin.CurrentActivity;
using static Android.Gms.Maps.GoogleMap;
using static Android.Manifest;

namespace Ralmevik.Droid.Adapters
{
    public class StoreDetailAdapter : MvxRecyclerAdapter
    {
        /// <summary>
        /// The adapter is given the owning fragment, which receives the map view created for the
        /// map row.
        /// </summary>
        StoreDetailFragment _fragment;
        public StoreDetailAdapter(IMvxAndroidBindingContext bindingContext, StoreDetailFragment fragment) : base(bindingContext)
        {
            _fragment = fragment;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // The base holder is built first to inflate the layout and set up binding. A matching
            // row is then wrapped in a new holder that uses the same view and binding context.
            var vh = base.OnCreateViewHolder(parent, viewType) as MvxRecyclerViewHolder;
            if(viewType == Resource.Layout.store_detail_map)
            {
                var mvxholder = new MapViewHolder(vh.ItemView, (IMvxAndroidBindingContext)vh.BindingContext);
                var mapView = mvxholder.ItemView.FindViewById<MapView>(Resource.Id.card_map);

                // A MapView does not follow the activity lifecycle on its own. Calling OnCreate
                // and then OnResume is needed before it draws, and GetMapAsync later calls
                // OnMapReady on the holder.
                mapView.OnCreate(null);
                mapView.OnResume();
                mapView.GetMapAsync(mvxholder);

                // The map view is stored on both the fragment and the holder. A later map row
                // replaces the fragment's reference.
                _fragment.MapView = mapView;
                mvxholder.MapView = mapView;
                return mvxholder;
            }

            if (viewType == Resource.Layout.store_detail_expandable)
            {
                return new ExpandableViewHolder(vh.ItemView, (IMvxAndroidBindingContext)vh.BindingContext, this);
            }

            return vh;
        }
        /// <summary>
        /// Gives the expandable row an inner list that binds through the row's own binding context.
        /// </summary>
        private class ExpandableViewHolder : MvxRecyclerViewHolder
        {
            StoreDetailAdapter _adapter;
            public ExpandableViewHolder(View itemView, IMvxAndroidBindingContext context, StoreDetailAdapter adapter) : base(itemView, context)
            {
                _adapter = adapter;
                BindingContext.DataContextChanged += Context_DataContextChanged;
            }

            private void Context_DataContextChanged(object sender, EventArgs e)
            {
                // The handler removes itself, so the inner adapter is created only on the first
                // data context change, even if the holder is bound again later.
                BindingContext.DataContextChanged -= Context_DataContextChanged;
                var innerList = ItemView.FindViewById<VerticalRecyclerView>(Resource.Id.expandableStores);
                // The new MvxRecyclerAdapter uses this holder's BindingContext, so the inner list
                // binds against the same cell view model as the row.
                innerList.Adapter = new MvxRecyclerAdapter(BindingContext);
            }
        }

        /// <summary>
        /// Shows a single non-interactive map marker for the store in the cell view model. It also
        /// swaps the marker icon when the cell's pin image changes.
        /// </summary>
        private class MapViewHolder : MvxRecyclerViewHolder, IOnMapReadyCallback
        {
            public MapView MapView { get; set; }
            /// <summary>
            /// This is null until OnMapReady adds the marker.
            /// </summary>
            private Marker _currentMarker;
            
            public MapViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView, context)
            {
                BindingContext.DataContextChanged += Context_DataContextChanged;
            }

            /// <summary>
            /// The handler runs once. It subscribes to the view model's PropertyChanged with a
            /// lambda and never unsubscribes.
            /// </summary>
            private void Context_DataContextChanged(object sender, EventArgs e)
            {
                BindingContext.DataContextChanged -= Context_DataContextChanged;

                // Subscribe for changes in the pin image
                var context = ((StoreLocationCellViewModel)BindingContext.DataContext);
                context.PropertyChanged += (s, o) =>
                {
                    if (o.PropertyName == nameof(StoreLocationCellViewModel.PinImage))
                    {
                        // The icon is chosen from IsMyStore. The new PinImage name is not used
                        // here.
                        UpdateMap(((StoreLocationCellViewModel)s).IsMyStore);
                    }
                };
            }

            void UpdateMap(bool isMyStore)
            {
                // A PinImage change that arrives before the map is ready is ignored. OnMapReady
                // then draws the marker from the PinImage value current at that time.
                if(_currentMarker != null)
                {
                    // The green floating pin is used for the user's store and the right pin for
                    // any other store.
                    using (BitmapDescriptor currentPin = BitmapDescriptorFactory.FromResource(isMyStore ? Resource.Drawable.floating_pin_green : Resource.Drawable.right_pin))
                    {
                        _currentMarker.SetIcon(currentPin);
                    }
                }
            }

            /// <summary>
            /// Called through GetMapAsync once the map is ready. It needs the data context to
            /// already be a StoreLocationCellViewModel, and the cast throws otherwise.
            /// </summary>
            public void OnMapReady(GoogleMap googleMap)
            {
                var context = ((StoreLocationCellViewModel)BindingContext.DataContext);
                Coordinates coords = context.Coordinates;

                googleMap.UiSettings.MyLocationButtonEnabled = false;
                googleMap.UiSettings.ZoomControlsEnabled = false;
                googleMap.UiSettings.CompassEnabled = false;
                googleMap.UiSettings.MapToolbarEnabled = false;
                // All controls, gestures and the location layer are turned off, so the map only
                // displays the location.
                googleMap.UiSettings.SetAllGesturesEnabled(false);
                googleMap.MyLocationEnabled = false;
                LatLng coordsLatLng = new LatLng(coords.Latitude, coords.Longitude);
                var markerOpt = new MarkerOptions();
                markerOpt.SetPosition(coordsLatLng);
                // PinImage holds the name of a field on Resource.Drawable. Reflection reads that
                // field's value to get the drawable id.
                using (BitmapDescriptor currentPin = BitmapDescriptorFactory.FromResource((int)typeof(Resource.Drawable)
                   .GetField(context.PinImage)
                   .GetValue(null)))
                {
                    markerOpt.SetIcon(currentPin);
                }
   
                _currentMarker = googleMap.AddMarker(markerOpt);
                MapsInitializer.Initialize(CrossCurrentActivity.Current.Activity);
                // The camera animates to the store at zoom level 15.
                CameraUpdate cameraUpdate = CameraUpdateFactory.NewLatLngZoom(coordsLatLng, 15);
                googleMap.AnimateCamera(cameraUpdate);
            }
        }
    }
}
