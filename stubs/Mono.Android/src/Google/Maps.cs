// Stand-in for Google Play Services Maps (Android.Gms.Maps, Android.Gms.Maps.Model). The map of
// the text device shows its markers as a list (their titles, else positions); a tap on a marker
// opens its info window (the info-window adapter's view) and a tap on that raises InfoWindowClick.
// The camera keeps its target and zoom; moving it tells the camera listeners, as a move does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android.Gms.Maps.Model
{
    public class LatLng : Java.Lang.Object
    {
        /// <summary>
        /// Stores the latitude and longitude exactly as given. The library's LatLng clamps latitude
        /// to -90..90 and wraps longitude into -180..180; this stub does neither, so LatLng(100,
        /// 200) keeps 100 and 200.
        /// </summary>
        public LatLng(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }

        /// <summary>
        /// Prints the two numbers with at most four decimals, so 51.5, -0.12763 gives
        /// "51.5,-0.1276". The library's LatLng prints "lat/lng: (51.5,-0.12763)" at full
        /// precision.
        /// </summary>
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0:0.####},{1:0.####}", Latitude, Longitude);
    }

    public class LatLngBounds : Java.Lang.Object
    {
        /// <summary>
        /// There is no check that southwest lies south of northeast. The library's constructor
        /// rejects that case with an exception.
        /// </summary>
        public LatLngBounds(LatLng southwest, LatLng northeast)
        {
            Southwest = southwest;
            Northeast = northeast;
        }

        public LatLng Southwest { get; }
        public LatLng Northeast { get; }
        public LatLng Center => new LatLng((Southwest.Latitude + Northeast.Latitude) / 2, (Southwest.Longitude + Northeast.Longitude) / 2);

        /// <summary>
        /// Longitudes are compared directly, so bounds that cross the 180th meridian (southwest
        /// longitude above northeast) contain no point here. The library handles the wrap, and
        /// Center above ignores it too.
        /// </summary>
        public bool Contains(LatLng point) => point.Latitude >= Southwest.Latitude && point.Latitude <= Northeast.Latitude
            && point.Longitude >= Southwest.Longitude && point.Longitude <= Northeast.Longitude;

        public sealed class Builder : Java.Lang.Object
        {
            readonly List<LatLng> _points = new List<LatLng>();

            public Builder Include(LatLng point)
            {
                _points.Add(point);
                return this;
            }

            public LatLngBounds Build()
            {
                if (_points.Count == 0)
                    throw new Java.Lang.IllegalStateException("no included points");
                // Takes the plain minimum and maximum of the included points. For longitudes 170
                // and -170 this gives a 340-degree-wide box, where the library's builder picks the
                // narrower 20-degree box across the 180th meridian.
                return new LatLngBounds(new LatLng(_points.Min(p => p.Latitude), _points.Min(p => p.Longitude)),
                                        new LatLng(_points.Max(p => p.Latitude), _points.Max(p => p.Longitude)));
            }
        }
    }

    public class VisibleRegion : Java.Lang.Object
    {
        internal VisibleRegion(LatLngBounds bounds) { LatLngBounds = bounds; }
        public LatLngBounds LatLngBounds { get; }
    }

    public class CameraPosition : Java.Lang.Object
    {
        /// <summary>
        /// Tilt and bearing are ignored and not kept, unlike the library's CameraPosition, which
        /// stores them.
        /// </summary>
        public CameraPosition(LatLng target, float zoom, float tilt, float bearing)
        {
            Target = target;
            Zoom = zoom;
        }

        public LatLng Target { get; }
        public float Zoom { get; }

        public sealed class Builder : Java.Lang.Object
        {
            LatLng _target = new LatLng(0, 0);
            float _zoom;

            public Builder Target(LatLng location) { _target = location; return this; }
            public Builder Zoom(float zoom) { _zoom = zoom; return this; }
            public CameraPosition Build() => new CameraPosition(_target, _zoom, 0, 0);
        }
    }

    public sealed class BitmapDescriptor : Java.Lang.Object
    {
        internal BitmapDescriptor(int resourceId) { ResourceId = resourceId; }
        internal int ResourceId { get; }
    }

    public static class BitmapDescriptorFactory
    {
        public static BitmapDescriptor FromResource(int resourceId) => new BitmapDescriptor(resourceId);
    }

    public class MarkerOptions : Java.Lang.Object
    {
        internal LatLng Position { get; private set; }
        internal string MarkerTitle { get; private set; }
        internal string MarkerSnippet { get; private set; }
        internal BitmapDescriptor MarkerIcon { get; private set; }

        public MarkerOptions SetPosition(LatLng position) { Position = position; return this; }
        public MarkerOptions SetTitle(string title) { MarkerTitle = title; return this; }
        public MarkerOptions SetSnippet(string snippet) { MarkerSnippet = snippet; return this; }
        public MarkerOptions SetIcon(BitmapDescriptor icon) { MarkerIcon = icon; return this; }
    }

    public class Marker : Java.Lang.Object
    {
        static int _next;
        readonly GoogleMap _map;

        internal Marker(GoogleMap map, MarkerOptions options)
            : base(new IntPtr(++_next), JniHandleOwnership.DoNotTransfer)
        {
            _map = map;
            Id = "m" + _next;
            Position = options.Position ?? new LatLng(0, 0);
            Title = options.MarkerTitle;
            Snippet = options.MarkerSnippet;
            Icon = options.MarkerIcon;
        }

        public string Id { get; }
        public LatLng Position { get; set; }
        public string Title { get; set; }
        public string Snippet { get; set; }
        internal BitmapDescriptor Icon { get; private set; }

        public void SetIcon(BitmapDescriptor icon) => Icon = icon;

        public void Remove() => _map.RemoveMarker(this);

        public void ShowInfoWindow() => _map.ShowInfoWindow(this);

        public void HideInfoWindow() => _map.ShowInfoWindow(null);
    }
}

namespace Android.Gms.Maps
{
    using Android.Gms.Maps.Model;

    public interface IOnMapReadyCallback : IJavaObject
    {
        void OnMapReady(GoogleMap googleMap);
    }

    public sealed class CameraUpdate : Java.Lang.Object
    {
        internal CameraUpdate(LatLng target, float? zoom)
        {
            Target = target;
            Zoom = zoom;
        }

        internal LatLng Target { get; }
        internal float? Zoom { get; }
    }

    public static class CameraUpdateFactory
    {
        public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom) => new CameraUpdate(latLng, zoom);

        public static CameraUpdate NewLatLng(LatLng latLng) => new CameraUpdate(latLng, null);

        public static CameraUpdate NewCameraPosition(CameraPosition cameraPosition) => new CameraUpdate(cameraPosition.Target, cameraPosition.Zoom);
    }

    public static class MapsInitializer
    {
        /// <summary>
        /// Always returns 0 and does nothing, unlike the library, which initialises the maps API.
        /// </summary>
        public static int Initialize(Context context) => 0;
    }

    public class UiSettings : Java.Lang.Object
    {
        public bool CompassEnabled { get; set; } = true;
        public bool MapToolbarEnabled { get; set; } = true;
        public bool MyLocationButtonEnabled { get; set; } = true;
        public bool ZoomControlsEnabled { get; set; }
        public bool AllGesturesEnabled { get; private set; } = true;

        public void SetAllGesturesEnabled(bool enabled) => AllGesturesEnabled = enabled;
    }

    public class Projection : Java.Lang.Object
    {
        readonly GoogleMap _map;

        internal Projection(GoogleMap map) { _map = map; }

        /// <summary>The region in view: 360 / 2^zoom degrees of longitude wide, as a map on a phone
        /// screen shows about.</summary>
        public VisibleRegion VisibleRegion
        {
            get
            {
                var target = _map.CameraPosition.Target;
                // At zoom 2 the span is 360 / 4 = 90 degrees, so a target of 10,20 gives bounds
                // from -35,-25 to 55,65. The same span is used for latitude as for longitude.
                var span = 360.0 / Math.Pow(2, _map.CameraPosition.Zoom);
                return new VisibleRegion(new LatLngBounds(new LatLng(target.Latitude - span / 2, target.Longitude - span / 2),
                                                          new LatLng(target.Latitude + span / 2, target.Longitude + span / 2)));
            }
        }
    }

    public sealed class GoogleMap : Java.Lang.Object
    {
        readonly List<Marker> _markers = new List<Marker>();
        readonly MapSurface _surface;
        IInfoWindowAdapter _infoAdapter;
        IOnCameraIdleListener _idle;
        IOnCameraMoveStartedListener _moveStarted;
        IOnCameraMoveCanceledListener _moveCanceled;
        Marker _infoMarker;

        internal GoogleMap(MapSurface surface) { _surface = surface; }

        public CameraPosition CameraPosition { get; private set; } = new CameraPosition(new LatLng(0, 0), 2, 0, 0);

        public UiSettings UiSettings { get; } = new UiSettings();

        public Projection Projection => new Projection(this);

        public bool MyLocationEnabled { get; set; }

        public event EventHandler<InfoWindowClickEventArgs> InfoWindowClick;

        public event EventHandler<MarkerClickEventArgs> MarkerClick;

        internal IReadOnlyList<Marker> Markers => _markers;

        internal Marker InfoMarker => _infoMarker;

        public Marker AddMarker(MarkerOptions options)
        {
            var marker = new Marker(this, options);
            _markers.Add(marker);
            _surface.Refresh();
            return marker;
        }

        internal void RemoveMarker(Marker marker)
        {
            _markers.Remove(marker);
            if (_infoMarker == marker)
                _infoMarker = null;
            _surface.Refresh();
        }

        public void Clear()
        {
            _markers.Clear();
            _infoMarker = null;
            _surface.Refresh();
        }

        public void SetInfoWindowAdapter(IInfoWindowAdapter adapter) => _infoAdapter = adapter;

        public void SetOnCameraIdleListener(IOnCameraIdleListener listener) => _idle = listener;

        public void SetOnCameraMoveStartedListener(IOnCameraMoveStartedListener listener) => _moveStarted = listener;

        public void SetOnCameraMoveCanceledListener(IOnCameraMoveCanceledListener listener) => _moveCanceled = listener;

        public void MoveCamera(CameraUpdate update) => Move(update, OnCameraMoveStartedListener.ReasonDeveloperAnimation);

        /// <summary>
        /// Jumps to the new position at once, exactly as MoveCamera does. The library animates the
        /// camera over time.
        /// </summary>
        public void AnimateCamera(CameraUpdate update) => Move(update, OnCameraMoveStartedListener.ReasonDeveloperAnimation);

        void Move(CameraUpdate update, int reason)
        {
            // The move-canceled listener is stored but never called here. The idle listener runs
            // later on the main loop, after the move-started listener.
            CameraPosition = new CameraPosition(update.Target, update.Zoom ?? CameraPosition.Zoom, 0, 0);
            _moveStarted?.OnCameraMoveStarted(reason);
            Device.Post(() => _idle?.OnCameraIdle());
            _surface.Refresh();
        }

        internal void TapMarker(Marker marker)
        {
            var args = new MarkerClickEventArgs(true, marker);
            if (MarkerClick != null)
            {
                MarkerClick(this, args);
                if (args.Handled)
                    return;
            }
            // Only the info window opens here. For a click nobody handles, the library by default
            // also moves the camera to the marker.
            ShowInfoWindow(marker);
        }

        internal void ShowInfoWindow(Marker marker)
        {
            _infoMarker = marker;
            _surface.Refresh();
        }

        internal View InfoWindowView(Marker marker)
            => _infoAdapter?.GetInfoWindow(marker) ?? _infoAdapter?.GetInfoContents(marker);

        internal void TapInfoWindow(Marker marker) => InfoWindowClick?.Invoke(this, new InfoWindowClickEventArgs(marker));

        public interface IInfoWindowAdapter : IJavaObject
        {
            View GetInfoContents(Marker marker);
            View GetInfoWindow(Marker marker);
        }

        public interface IOnCameraIdleListener : IJavaObject
        {
            void OnCameraIdle();
        }

        public interface IOnCameraMoveStartedListener : IJavaObject
        {
            void OnCameraMoveStarted(int reason);
        }

        public interface IOnCameraMoveCanceledListener : IJavaObject
        {
            void OnCameraMoveCanceled();
        }

        public static class OnCameraMoveStartedListener
        {
            public const int ReasonGesture = 1;
            public const int ReasonApiAnimation = 2;
            public const int ReasonDeveloperAnimation = 3;
        }

        public class InfoWindowClickEventArgs : EventArgs
        {
            public InfoWindowClickEventArgs(Marker marker) { Marker = marker; }
            public Marker Marker { get; }
        }

        public class MarkerClickEventArgs : EventArgs
        {
            public MarkerClickEventArgs(bool handled, Marker marker)
            {
                Handled = handled;
                Marker = marker;
            }

            public bool Handled { get; set; }
            public Marker Marker { get; }
        }
    }

    /// <summary>The map as the screen text shows it: camera, then one tappable line per marker,
    /// then the open info window.</summary>
    internal sealed class MapSurface : LinearLayout
    {
        internal MapSurface(Context context) : base(context)
        {
            Orientation = Android.Widget.Orientation.Vertical;
            Map = new GoogleMap(this);
        }

        internal GoogleMap Map { get; }

        internal override bool IsList => true;

        internal override string Describe() => $"map at {Map.CameraPosition.Target} zoom {Map.CameraPosition.Zoom:0.#}";

        internal void Refresh()
        {
            RemoveAllViews();
            foreach (var marker in Map.Markers)
            {
                var line = new Button(Context) { Text = "pin " + (marker.Title ?? marker.Position.ToString()) };
                var m = marker;
                line.Click += (s, e) => Map.TapMarker(m);
                AddView(line);
                if (marker != Map.InfoMarker)
                    continue;
                // Falls back to the title, else the position. The library's default info window
                // shows both title and snippet.
                var info = Map.InfoWindowView(marker) ?? new TextView(Context) { Text = marker.Title ?? marker.Position.ToString() };
                if (info.Parent is ViewGroup old)
                    old.RemoveView(info);
                var frame = new FrameLayout(Context);
                // The adapter's view is added as a live view. The library draws an info window as
                // a snapshot image of that view, so later changes to the view do not show in it.
                frame.AddView(info);
                frame.Click += (s, e) => Map.TapInfoWindow(m);
                AddView(frame);
            }
        }
    }

    public class MapView : FrameLayout
    {
        MapSurface _surface;

        public MapView(Context context) : base(context) { }
        public MapView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        MapSurface Surface
        {
            get
            {
                if (_surface == null)
                {
                    _surface = new MapSurface(Context);
                    AddView(_surface);
                }
                return _surface;
            }
        }

        public void OnCreate(Bundle savedInstanceState) => _ = Surface;
        public void OnResume() { }
        public void OnPause() { }
        public void OnDestroy() { }
        public void OnLowMemory() { }

        public void GetMapAsync(IOnMapReadyCallback callback)
        {
            var map = Surface.Map;
            Device.Post(() => callback.OnMapReady(map));
        }
    }

    public class SupportMapFragment : AndroidX.Fragment.App.Fragment
    {
        MapSurface _surface;
        readonly List<IOnMapReadyCallback> _waiting = new List<IOnMapReadyCallback>();

        public SupportMapFragment() { }

        public static SupportMapFragment NewInstance() => new SupportMapFragment();

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _surface = new MapSurface(inflater.Context);
            foreach (var callback in _waiting.ToArray())
                GetMapAsync(callback);
            _waiting.Clear();
            return _surface;
        }

        public void GetMapAsync(IOnMapReadyCallback callback)
        {
            if (_surface == null)
            {
                _waiting.Add(callback);
                return;
            }
            var map = _surface.Map;
            Device.Post(() => callback.OnMapReady(map));
        }
    }
}
