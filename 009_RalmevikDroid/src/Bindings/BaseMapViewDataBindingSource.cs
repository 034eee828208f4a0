/*
 * Keeps Google Map markers in step with a bound item collection and turns map events back into
 * view-model commands. Once GetMapAsync hands the map to OnMapReady, every item gets a marker
 * built by the subclass's CreateAnnotation and stored in Markers under that item. Later collection
 * change events add or remove markers one at a time. Going the other way, GetItemAt finds the item
 * behind a tapped marker, so info-window clicks and info views can work on that item. Camera
 * listeners record in _userDraggedCamera whether the last move was a user gesture, and only then
 * report the settled centre and radius through MapViewCameraChanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows.Input;
using Acr.UserDialogs;
using Android.App;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using Ralmevik.Core;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.StoreLocator;
using Ralmevik.Droid.CustomViews;
using Ralmevik.Droid.Tools;
using MvvmCross.Binding.Attributes;
using MvvmCross.Binding.Bindings.Source;
using MvvmCross.WeakSubscription;
using Xamarin.Essentials;

namespace Ralmevik.Droid.Bindings
{
    public abstract class BaseMapViewDataBindingSource : Java.Lang.Object, IOnMapReadyCallback, Android.Gms.Maps.GoogleMap.IInfoWindowAdapter, Android.Gms.Maps.GoogleMap.IOnCameraIdleListener, Android.Gms.Maps.GoogleMap.IOnCameraMoveStartedListener, Android.Gms.Maps.GoogleMap.IOnCameraMoveCanceledListener
    {
        /// <summary>
        /// Runs after the first marker load in OnMapReady, so the callback can already see the
        /// markers.
        /// </summary>
        private readonly Action<GoogleMap> _onMapReady;
        protected GoogleMap _mapView;
        private IEnumerable _itemsSource;
        private IDisposable _subscription;
        /// <summary>
        /// True when the last camera move began with a user gesture; it gates camera reports here
        /// and automatic re-centring in subclasses.
        /// </summary>
        protected bool _userDraggedCamera;
        protected LayoutInflater _layoutInflater;
        protected Activity _context;
        protected SupportMapFragment _mapFragment;
        protected Xamarin.Essentials.Location _currentLocation;
        private const int ApproximateOneMileRadiusZoomLevel = 13;

        [MvxSetToNullAfterBinding]
        public virtual IEnumerable ItemsSource
        {
            get { return _itemsSource; }
            set { SetItemsSource(value); }
        }

        /// <summary>
        /// Keyed by the bound item itself, so items need stable equality and hash codes while they
        /// are shown.
        /// </summary>
        public Dictionary<object, Marker> Markers = new Dictionary<object, Marker>();

        public ICommand PostionChangedCommand { get; set; }
        public ICommand MapViewCameraChanged { get; set; }
        public ICommand MapAnnotationClicked { get; set; }

        /// <summary>
        /// Starts at 10 and is replaced by SetItemsSource whenever some store has a positive
        /// distance.
        /// </summary>
        public float CalculatedZoom = 10;

        protected BaseMapViewDataBindingSource(SupportMapFragment mapView, Activity context, Action<GoogleMap> onMapReady = null)
        {
            _mapFragment = mapView;
            _onMapReady = onMapReady;

            _mapFragment.GetMapAsync(this);

            _layoutInflater = context.LayoutInflater;
            _context = context;
        }

        public void SetCurrentPosition(Xamarin.Essentials.Location p)
        {
            _currentLocation = p;
        }

        public void SetUserCameraDragged(bool val)
        {
            this._userDraggedCamera = val;
        }
        
        private void OnInfoWindowClicked(object sender, GoogleMap.InfoWindowClickEventArgs e) => OnInfoWindowClicked(GetItemAt(e.Marker));

        protected virtual async void OnInfoWindowClicked(object item)
        {
            // Cases match in order, so a SelectStoreCellViewModel gets the confirmation dialog
            // even if it is also a BaseCellViewModel; null and other items do nothing.
            switch (item)
            {
                case SelectStoreCellViewModel locationsSelectStoreCellViewModel:
                    var result = await Acr
                        .UserDialogs
                        .UserDialogs
                        .Instance
                        .ConfirmAsync(Ralmevik.Core.Tools.Strings.ProductLocationChangeWarning,
                            Ralmevik.Core.Tools.Strings.ChangeStores,
                            Ralmevik.Core.Tools.Strings.Change,
                            Ralmevik.Core.Tools.Strings.Cancel);

                    // Declining leaves the selection as it was and runs no command.
                    if (!result)
                    {
                        return;
                    }

                    ExecuteCommand(MapAnnotationClicked, locationsSelectStoreCellViewModel);
                    break;
                case BaseCellViewModel cellViewModel:
                    ExecuteCommand(MapAnnotationClicked, cellViewModel);
                    break;
            }
        }

        protected virtual void SetItemsSource(IEnumerable value)
        {

            if (value != null)
            {
                // Example: distances 2, 5 and 3 give maxRadius 5, and MilesToZoomLevel(5) ≈ 10.02;
                // if no store distance exceeds 0, CalculatedZoom keeps its previous value.
                var maxRadius = 0d;
                foreach (var item in value)
                {
                    if (item is BaseStoreCellViewModel cell && cell.Store.Distance > maxRadius)
                    {
                        maxRadius = cell.Store.Distance;
                    }
                }

                if (maxRadius > 0)
                {
                    this.CalculatedZoom = this.MilesToZoomLevel(maxRadius);
                }
            }


            // The zoom is recomputed before this check, so re-assigning the same collection
            // updates CalculatedZoom without rebuilding any markers.
            if (ReferenceEquals(_itemsSource, value)) return;

            _subscription?.Dispose();
            _subscription = null;

            _itemsSource = value;

            if (_itemsSource != null && !(_itemsSource is IList))
            {
                System.Console.WriteLine(
                    "Binding to IEnumerable rather than IList - this can be inefficient, especially for large lists");
            }

            ReloadAllAnnotations();

            // Subscribing after the reload means the handler only sees later changes; a source
            // without change notifications keeps the markers from this load.
            if (_itemsSource is INotifyCollectionChanged newObservable)
                _subscription = newObservable.WeakSubscribe(OnItemsSourceCollectionChanged);
        }

        protected virtual void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Move needs no work because markers are keyed by item, not by index; any unlisted
            // action throws.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    AddAnnotations(e.NewItems);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    RemoveAnnotations(e.OldItems);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    RemoveAnnotations(e.OldItems);
                    AddAnnotations(e.NewItems);
                    break;
                case NotifyCollectionChangedAction.Move:
                    break;
                case NotifyCollectionChangedAction.Reset:
                    ReloadAllAnnotations();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        protected virtual void ReloadAllAnnotations()
        {
            if (Markers != null && _mapView != null)
            {
                foreach (var markerPair in Markers)
                {
                    // A marker whose managed wrapper is already disposed (zero handle) is skipped
                    // rather than removed.
                    if (markerPair.Value.Handle != IntPtr.Zero)
                    {
                        markerPair.Value.Remove();
                    }
                }

                if (Markers != null)
                    Markers.Clear();
            }

            // If the map is not ready, the old markers are left alone. Only the items get added
            // again once the map is available (OnMapReady reloads them).
            if (_itemsSource == null || _mapView == null)
                return;

            // Full reloads also go through AddAnnotations, so any subclass override of it runs
            // here as well.
            AddAnnotations(_itemsSource);
        }

        protected virtual void RemoveAnnotations(System.Collections.IEnumerable oldItems)
        {
            foreach (var oldItem in oldItems)
            {
                RemoveAnnotationFor(oldItem);
            }
        }

        protected virtual void RemoveAnnotationFor(object item)
        {
            // The item must already have a marker; an unknown item makes the indexer throw
            // KeyNotFoundException.
            Markers[item].Remove();
            Markers.Remove(item);
        }

        protected virtual void AddAnnotations(System.Collections.IEnumerable newItems)
        {
            foreach (var newItem in newItems)
            {
                AddAnnotationFor(newItem);
            }
        }

        protected virtual void AddAnnotationFor(object item)
        {
            var options = CreateAnnotation(item);
            // Needs _mapView from OnMapReady. An item added twice keeps only its newest marker in
            // the dictionary.
            Markers[item] = _mapView.AddMarker(options);
        }

        protected abstract MarkerOptions CreateAnnotation(object item);

        protected virtual object GetItemAt(Marker annotation)
        {
            // Walks Markers in order, comparing marker Ids, and returns the first matching item,
            // or null if none matches.
            var title = annotation.Id;

            foreach (var pair in Markers)
            {
                if (pair.Value.Id == title)
                    return pair.Key;
            }

            return null;
        }

        protected virtual void ExecuteCommand(ICommand command, object parameter)
        {
            // A missing command, or one whose CanExecute refuses the parameter, is skipped without
            // any error.
            if (command == null || !command.CanExecute(parameter)) return;
            command.Execute(parameter);
        }
        
        public void OnMapReady(GoogleMap googleMap)
        {
            if (googleMap != null)
            {
                _mapView = googleMap;

                // Draws markers for items that were assigned before the map was ready.
                ReloadAllAnnotations();

                _onMapReady?.Invoke(googleMap);

                // Removing before adding keeps a single handler if the same map is delivered
                // again.
                googleMap.InfoWindowClick -= this.OnInfoWindowClicked;
                googleMap.InfoWindowClick += this.OnInfoWindowClicked;
                googleMap.SetInfoWindowAdapter(this);
                googleMap.SetOnCameraIdleListener(this);
                googleMap.SetOnCameraMoveCanceledListener(this);
                googleMap.SetOnCameraMoveStartedListener(this);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _subscription?.Dispose();
                _subscription = null;
                _itemsSource = null;

                // Only the dictionary is emptied; markers already on the map stay.
                // ReloadAllAnnotations then skips the null Markers.
                if (Markers != null)
                    Markers.Clear();
                Markers = null;
                _mapFragment = null;

                if (_mapView != null)
                {
                    _mapView.InfoWindowClick -= this.OnInfoWindowClicked;
                    _mapView = null;
                }
            }

            base.Dispose(disposing);
        }

        public View GetInfoContents(Marker marker) => GetInfoContents(GetItemAt(marker), marker);

        public View GetInfoWindow(Marker marker) => GetInfoWindow(GetItemAt(marker), marker);

        /// <summary>
        /// Returning null from both overloads leaves the map to draw its default info window.
        /// </summary>
        public virtual View GetInfoContents(object item, Marker marker) => null;

        public virtual View GetInfoWindow(object item, Marker marker) => null;

        public void OnCameraMoveStarted(int reason)
        {
            // Only gestures set the flag; developer or API animations, and any other reason, clear
            // it, so programmatic moves never send MapViewCameraChanged.
            switch (reason)
            {
                case GoogleMap.OnCameraMoveStartedListener.ReasonGesture:
                    this._userDraggedCamera = true;
                    break;
                case GoogleMap.OnCameraMoveStartedListener.ReasonDeveloperAnimation:
                case GoogleMap.OnCameraMoveStartedListener.ReasonApiAnimation:
                default:
                    this._userDraggedCamera = false;
                    break;
            }
        }

        public void OnCameraIdle()
        {
            // Reports the settled region only when a user gesture started the move.
            if (this._userDraggedCamera)
            {
                this.DispatchMapCameraChanged();
            }
        }

        public void OnCameraMoveCanceled()
        {
            if (this._userDraggedCamera)
            {
                this.DispatchMapCameraChanged();
            }
        }

        private void DispatchMapCameraChanged()
        {
            // Requires _mapView; the command receives the camera target as a Location and the
            // result of GetVisibleRadius as the radius.
            var position = this._mapView.CameraPosition;
            var radius = this._mapView.GetVisibleRadius();

            var location = new Xamarin.Essentials.Location()
            {
                Longitude = position.Target.Longitude,
                Latitude = position.Target.Latitude
            };

            this.ExecuteCommand(this.MapViewCameraChanged, new MapViewRegionArgs()
            {
                Position = location,
                Radius = radius
            });
        }

        protected float MilesToZoomLevel(double maxRadiusInMiles)
        {
            // Example: 1 mile gives 13 − ln(1 / ln 2) − 1 ≈ 13 − 0.37 − 1 = 11.63, and 10 miles
            // gives 13 − ln(14.43) − 1 ≈ 9.33.
            var val = ApproximateOneMileRadiusZoomLevel - Math.Log(Convert.ToDouble(maxRadiusInMiles) / Math.Log(2)) - 1;

            // A negative result is returned as its magnitude, so the zoom is never below 0.
            if (val < 0)
            {
                return (float)val * -1;
            }

            return (float) val;
        }
    }
}
