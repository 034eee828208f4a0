// Stand-in for CoreLocation's coordinate and location services' state, and MapKit's map view,
// annotations and delegate. The map keeps its region and annotations and asks its delegate for
// annotation views, and a tap on an annotation selects it as a touch does; there are no tiles.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using UIKit;
using CoreLocation;

namespace CoreLocation
{
	public struct CLLocationCoordinate2D
	{
		public double Latitude;
		public double Longitude;

		public CLLocationCoordinate2D (double latitude, double longitude)
		{
			Latitude = latitude;
			Longitude = longitude;
		}

		public bool IsValid () => Latitude >= -90 && Latitude <= 90 && Longitude >= -180 && Longitude <= 180;

		public override string ToString () => $"({Latitude}, {Longitude})";
	}

	public class CLLocation : NSObject
	{
		public CLLocation (double latitude, double longitude) { Coordinate = new CLLocationCoordinate2D (latitude, longitude); }
		public CLLocationCoordinate2D Coordinate { get; }
		public double HorizontalAccuracy => 5;
		public NSDate Timestamp { get; } = NSDate.Now;

		// Great-circle distance in metres.
		public double DistanceFrom (CLLocation location)
		{
			const double r = 6371000;
			double rad (double d) => d * Math.PI / 180;
			var dLat = rad (location.Coordinate.Latitude - Coordinate.Latitude);
			var dLon = rad (location.Coordinate.Longitude - Coordinate.Longitude);
			var a = Math.Sin (dLat / 2) * Math.Sin (dLat / 2) + Math.Cos (rad (Coordinate.Latitude)) * Math.Cos (rad (location.Coordinate.Latitude)) * Math.Sin (dLon / 2) * Math.Sin (dLon / 2);
			return 2 * r * Math.Asin (Math.Min (1, Math.Sqrt (a)));
		}
	}
}

namespace CoreLocation
{
	public class CLLocationManager : NSObject
	{
		// Location services are on when the device has a position (RALMEVIK_DEVICE_LOCATION, as
		// the Xamarin.Essentials stand-in reads it).
		public static bool LocationServicesEnabled => !string.IsNullOrWhiteSpace (Environment.GetEnvironmentVariable ("RALMEVIK_DEVICE_LOCATION"));
	}
}

namespace MapKit
{
	public struct MKCoordinateSpan
	{
		public double LatitudeDelta;
		public double LongitudeDelta;
		public MKCoordinateSpan (double latitudeDelta, double longitudeDelta) { LatitudeDelta = latitudeDelta; LongitudeDelta = longitudeDelta; }
	}

	public struct MKCoordinateRegion
	{
		public CLLocationCoordinate2D Center;
		public MKCoordinateSpan Span;

		public MKCoordinateRegion (CLLocationCoordinate2D center, MKCoordinateSpan span) { Center = center; Span = span; }

		// About 111 km to a degree of latitude.
		public static MKCoordinateRegion FromDistance (CLLocationCoordinate2D center, double latitudinalMeters, double longitudinalMeters)
		{
			var latDelta = latitudinalMeters / 111000.0;
			var lonDelta = longitudinalMeters / (111000.0 * Math.Max (0.01, Math.Cos (center.Latitude * Math.PI / 180)));
			return new MKCoordinateRegion (center, new MKCoordinateSpan (latDelta, lonDelta));
		}
	}

	public interface IMKAnnotation : INativeObject
	{
		[Export ("coordinate")]
		CLLocationCoordinate2D Coordinate { get; }
		[Export ("title")]
		string Title => null;
		[Export ("subtitle")]
		string Subtitle => null;
		[Export ("setCoordinate:")]
		void SetCoordinate (CLLocationCoordinate2D value) { }
	}

	[Register ("MKAnnotation", true)]
	public abstract class MKAnnotation : NSObject, IMKAnnotation
	{
		protected MKAnnotation () { }
		protected MKAnnotation (NSObjectFlag t) : base (t) { }
		protected internal MKAnnotation (NativeHandle handle) : base (handle) { }

		// The coordinate the annotation was given (subclasses may answer their own).
		CLLocationCoordinate2D coordinate;

		public virtual CLLocationCoordinate2D Coordinate => coordinate;
		public virtual string Title => null;
		public virtual string Subtitle => null;
		public virtual void SetCoordinate (CLLocationCoordinate2D value) => coordinate = value;
	}

	public class MKPointAnnotation : MKAnnotation, IMKAnnotation
	{
		public new string Title { get; set; }
		public new string Subtitle { get; set; }

		// The map reads the title and subtitle it was given (the "title" selector).
		string IMKAnnotation.Title => Title;
		string IMKAnnotation.Subtitle => Subtitle;
	}

	[Register ("MKUserLocation", true)]
	public class MKUserLocation : NSObject, IMKAnnotation
	{
		public CLLocationCoordinate2D Coordinate => Location?.Coordinate ?? default;
		public CLLocation Location { get; internal set; }
		public string Title { get; set; } = "My Location";
		public string Subtitle { get; set; }
		public bool Updating { get; internal set; }
	}

	[Register ("MKAnnotationView", true)]
	public class MKAnnotationView : UIView
	{
		IMKAnnotation annotation;

		public MKAnnotationView () { }
		public MKAnnotationView (CGRect frame) : base (frame) { }
		public MKAnnotationView (IMKAnnotation annotation, string reuseIdentifier) { this.annotation = annotation; ReuseIdentifier = reuseIdentifier; }
		public MKAnnotationView (NSCoder coder) : base (coder) { }
		protected MKAnnotationView (NSObjectFlag t) : base (t) { }
		protected internal MKAnnotationView (NativeHandle handle) : base (handle) { }

		public virtual IMKAnnotation Annotation { get => annotation; set => annotation = value; }
		public virtual string ReuseIdentifier { get; }
		public virtual UIImage Image { get; set; }
		public virtual CGPoint CenterOffset { get; set; }
		public virtual CGPoint CalloutOffset { get; set; }
		public virtual bool Enabled { get; set; } = true;
		public virtual bool Highlighted { get; set; }
		public virtual bool Selected { get; set; }
		public virtual bool CanShowCallout { get; set; }
		public virtual UIView LeftCalloutAccessoryView { get; set; }
		public virtual UIView RightCalloutAccessoryView { get; set; }
		public virtual UIView DetailCalloutAccessoryView { get; set; }
		public virtual bool Draggable { get; set; }
		public virtual float DisplayPriority { get; set; }

		public virtual void SetSelected (bool selected, bool animated)
		{
			Selected = selected;
			DeviceScreen.Invalidate ();
		}

		public virtual void PrepareForReuse () { }
	}

	public class MKMarkerAnnotationView : MKAnnotationView
	{
		public MKMarkerAnnotationView (IMKAnnotation annotation, string reuseIdentifier) : base (annotation, reuseIdentifier) { }
		public UIColor MarkerTintColor { get; set; }
		public UIImage GlyphImage { get; set; }
		public string GlyphText { get; set; }
	}

	public class MKPinAnnotationView : MKAnnotationView
	{
		public MKPinAnnotationView (IMKAnnotation annotation, string reuseIdentifier) : base (annotation, reuseIdentifier) { }
		public UIColor PinTintColor { get; set; }
		public bool AnimatesDrop { get; set; }
	}

	public interface IMKMapViewDelegate : INativeObject { }

	[Register ("MKMapViewDelegate", true)]
	public class MKMapViewDelegate : NSObject, IMKMapViewDelegate
	{
		public MKMapViewDelegate () { }
		protected MKMapViewDelegate (NSObjectFlag t) : base (t) { }
		protected internal MKMapViewDelegate (NativeHandle handle) : base (handle) { }

		public virtual MKAnnotationView GetViewForAnnotation (MKMapView mapView, IMKAnnotation annotation) => null;
		public virtual void DidSelectAnnotationView (MKMapView mapView, MKAnnotationView view) { }
		public virtual void DidDeselectAnnotationView (MKMapView mapView, MKAnnotationView view) { }
		public virtual void RegionWillChange (MKMapView mapView, bool animated) { }
		public virtual void RegionChanged (MKMapView mapView, bool animated) { }
		public virtual void DidFinishRenderingMap (MKMapView mapView, bool fullyRendered) { }
		public virtual void DidUpdateUserLocation (MKMapView mapView, MKUserLocation userLocation) { }
		public virtual void DidFailToLocateUser (MKMapView mapView, NSError error) { }
		public virtual void CalloutAccessoryControlTapped (MKMapView mapView, MKAnnotationView view, UIControl control) { }
		public virtual void DidAddAnnotationViews (MKMapView mapView, MKAnnotationView [] views) { }
		public virtual void MapViewDidFinishLoadingMap (MKMapView mapView) { }
		public virtual void WillStartLoadingMap (MKMapView mapView) { }
	}

	public enum MKMapType : ulong { Standard, Satellite, Hybrid, SatelliteFlyover, HybridFlyover, MutedStandard }

	public enum MKUserTrackingMode : long { None, Follow, FollowWithHeading }

	public class MKMapViewAccessoryTappedEventArgs : EventArgs { }

	[Register ("MKMapView", true)]
	public class MKMapView : UIView
	{
		readonly List<IMKAnnotation> annotations = new List<IMKAnnotation> ();
		readonly Dictionary<IMKAnnotation, MKAnnotationView> views = new Dictionary<IMKAnnotation, MKAnnotationView> ();
		readonly List<IMKAnnotation> selected = new List<IMKAnnotation> ();
		readonly Dictionary<string, Queue<MKAnnotationView>> reuse = new Dictionary<string, Queue<MKAnnotationView>> ();
		MKCoordinateRegion region = new MKCoordinateRegion (new CLLocationCoordinate2D (0, 0), new MKCoordinateSpan (1, 1));
		bool showsUserLocation;

		public MKMapView () { }
		public MKMapView (CGRect frame) : base (frame) { }
		public MKMapView (NSCoder coder) : base (coder) { }
		protected MKMapView (NSObjectFlag t) : base (t) { }
		protected internal MKMapView (NativeHandle handle) : base (handle) { }

		public NSObject WeakDelegate { get; set; }
		public IMKMapViewDelegate Delegate { get => WeakDelegate as IMKMapViewDelegate; set => WeakDelegate = value as NSObject; }
		/// <summary>
		/// Delegate callbacks reach only a delegate that derives from MKMapViewDelegate. An object
		/// that merely implements IMKMapViewDelegate gets none here, unlike MapKit, which calls any
		/// object adopting the protocol.
		/// </summary>
		MKMapViewDelegate Events => WeakDelegate as MKMapViewDelegate;

		public event EventHandler<NSErrorEventArgs> DidFailToLocateUser;

		public virtual MKMapType MapType { get; set; }
		public virtual bool ZoomEnabled { get; set; } = true;
		public virtual bool ScrollEnabled { get; set; } = true;
		public virtual bool RotateEnabled { get; set; } = true;
		public virtual bool PitchEnabled { get; set; } = true;
		public virtual bool ShowsCompass { get; set; } = true;
		public virtual bool ShowsScale { get; set; }
		public virtual bool ShowsPointsOfInterest { get; set; } = true;
		public virtual bool ShowsBuildings { get; set; } = true;
		public virtual MKUserTrackingMode UserTrackingMode { get; set; }
		public virtual MKUserLocation UserLocation { get; } = new MKUserLocation ();
		public virtual bool UserLocationVisible => false;

		// The device has no location fix: showing the user's location fails, as it does
		// without location services.
		public virtual bool ShowsUserLocation {
			get => showsUserLocation;
			set {
				showsUserLocation = value;
				if (value)
					MainLoop.Post (() => {
						var error = new NSError (new NSString ("kCLErrorDomain"), 0, NSDictionary.FromObjectAndKey (new NSString ("location unknown"), NSError.LocalizedDescriptionKey));
						Events?.DidFailToLocateUser (this, error);
						DidFailToLocateUser?.Invoke (this, new NSErrorEventArgs (error));
					});
			}
		}

		/// <summary>
		/// The region is stored exactly as given. MapKit adjusts a set region to fit the view's
		/// aspect ratio, so reading Region back there can differ from what was set.
		/// </summary>
		public virtual MKCoordinateRegion Region { get => region; set => SetRegion (value, false); }

		public virtual CLLocationCoordinate2D CenterCoordinate { get => region.Center; set => SetCenterCoordinate (value, false); }

		public virtual void SetRegion (MKCoordinateRegion region, bool animated)
		{
			Events?.RegionWillChange (this, animated);
			this.region = region;
			Events?.RegionChanged (this, animated);
			DeviceScreen.Invalidate ();
		}

		public virtual void SetCenterCoordinate (CLLocationCoordinate2D coordinate, bool animated) => SetRegion (new MKCoordinateRegion (coordinate, region.Span), animated);

		public virtual void SetCenterCoordinate (CLLocationCoordinate2D centerCoordinate, double zoomLevel, bool animated) => SetCenterCoordinate (centerCoordinate, animated);

		public virtual void ShowAnnotations (IMKAnnotation [] annotations, bool animated)
		{
			if (annotations is null || annotations.Length == 0)
				return;
			double minLat = annotations.Min (a => a.Coordinate.Latitude), maxLat = annotations.Max (a => a.Coordinate.Latitude);
			double minLon = annotations.Min (a => a.Coordinate.Longitude), maxLon = annotations.Max (a => a.Coordinate.Longitude);
			SetRegion (new MKCoordinateRegion (new CLLocationCoordinate2D ((minLat + maxLat) / 2, (minLon + maxLon) / 2), new MKCoordinateSpan (Math.Max (0.01, maxLat - minLat), Math.Max (0.01, maxLon - minLon))), animated);
		}

		public virtual IMKAnnotation [] Annotations => annotations.ToArray ();

		/// <summary>
		/// Setting this replaces the list and keeps every entry, without selecting any view or
		/// notifying the delegate. MapKit selects only the first annotation of an assigned array.
		/// </summary>
		public virtual IMKAnnotation [] SelectedAnnotations { get => selected.ToArray (); set { selected.Clear (); if (value is not null) selected.AddRange (value); } }

		public virtual void AddAnnotation (IMKAnnotation annotation)
		{
			if (annotation is null || annotations.Contains (annotation))
				return;
			annotations.Add (annotation);
			// The view is created and added as soon as the annotation is added, with one
			// DidAddAnnotationViews call per annotation. MapKit asks for views lazily as
			// annotations come on screen.
			var view = Events?.GetViewForAnnotation (this, annotation) ?? new MKMarkerAnnotationView (annotation, null);
			view.Annotation = annotation;
			views [annotation] = view;
			AddSubview (view);
			Events?.DidAddAnnotationViews (this, new [] { view });
		}

		public virtual void AddAnnotations (params IMKAnnotation [] annotations)
		{
			foreach (var a in annotations ?? Array.Empty<IMKAnnotation> ())
				AddAnnotation (a);
		}

		public virtual void RemoveAnnotation (IMKAnnotation annotation)
		{
			if (annotation is null || !annotations.Remove (annotation))
				return;
			selected.Remove (annotation);
			if (views.Remove (annotation, out var view)) {
				view.RemoveFromSuperview ();
				if (view.ReuseIdentifier is string id) {
					if (!reuse.TryGetValue (id, out var q))
						reuse [id] = q = new Queue<MKAnnotationView> ();
					q.Enqueue (view);
				}
			}
		}

		public virtual void RemoveAnnotations (params IMKAnnotation [] annotations)
		{
			foreach (var a in annotations ?? Array.Empty<IMKAnnotation> ())
				RemoveAnnotation (a);
		}

		public virtual MKAnnotationView ViewForAnnotation (IMKAnnotation annotation) => annotation is not null && views.TryGetValue (annotation, out var v) ? v : null;

		public virtual MKAnnotationView DequeueReusableAnnotation (string withViewIdentifier)
		{
			if (withViewIdentifier is not null && reuse.TryGetValue (withViewIdentifier, out var q) && q.Count > 0) {
				var v = q.Dequeue ();
				v.PrepareForReuse ();
				return v;
			}
			return null;
		}

		public virtual void SelectAnnotation (IMKAnnotation annotation, bool animated)
		{
			if (annotation is null)
				return;
			foreach (var old in selected.ToArray ())
				if (old != annotation)
					DeselectAnnotation (old, animated);
			if (!selected.Contains (annotation))
				selected.Add (annotation);
			if (views.TryGetValue (annotation, out var view)) {
				view.SetSelected (true, animated);
				Events?.DidSelectAnnotationView (this, view);
			}
		}

		public virtual void DeselectAnnotation (IMKAnnotation annotation, bool animated)
		{
			if (annotation is null || !selected.Remove (annotation))
				return;
			if (views.TryGetValue (annotation, out var view)) {
				view.SetSelected (false, animated);
				Events?.DidDeselectAnnotationView (this, view);
			}
		}

		// Map points: the region is laid over the view's bounds.
		public virtual CGPoint ConvertCoordinate (CLLocationCoordinate2D coordinate, UIView toPointToView)
		{
			// The mapping is linear in degrees across the bounds, not the Mercator projection
			// MapKit uses, so points away from the centre latitude land elsewhere than on a
			// device. For example, with the region centred at (0, 0), span (1, 1) and bounds 100
			// wide, longitude 0.25 gives x = (0.25 + 0.5) / 1 * 100 = 75.
			var x = (coordinate.Longitude - (region.Center.Longitude - region.Span.LongitudeDelta / 2)) / Math.Max (1e-9, region.Span.LongitudeDelta) * (double) Bounds.Width;
			var y = ((region.Center.Latitude + region.Span.LatitudeDelta / 2) - coordinate.Latitude) / Math.Max (1e-9, region.Span.LatitudeDelta) * (double) Bounds.Height;
			return ConvertPointToView (new CGPoint (x, y), toPointToView);
		}

		public virtual CLLocationCoordinate2D ConvertPoint (CGPoint point, UIView toCoordinateFromView)
		{
			var p = toCoordinateFromView is null ? point : toCoordinateFromView.ConvertPointToView (point, this);
			var lon = region.Center.Longitude - region.Span.LongitudeDelta / 2 + (double) p.X / Math.Max (1, (double) Bounds.Width) * region.Span.LongitudeDelta;
			var lat = region.Center.Latitude + region.Span.LatitudeDelta / 2 - (double) p.Y / Math.Max (1, (double) Bounds.Height) * region.Span.LatitudeDelta;
			return new CLLocationCoordinate2D (lat, lon);
		}

		public override void MovedToWindow ()
		{
			base.MovedToWindow ();
			if (Window is not null)
				MainLoop.Post (() => Events?.DidFinishRenderingMap (this, true));
		}

		/// <summary>
		/// Registration does nothing here, so DequeueReusableAnnotation returns only views queued
		/// by RemoveAnnotation and null otherwise. MapKit's dequeue with an annotation argument
		/// creates a view of the registered class.
		/// </summary>
		public void RegisterClassForAnnotationView (Type type, NSString identifier) { }

		internal IEnumerable<(IMKAnnotation annotation, MKAnnotationView view)> AnnotationViews => annotations.Select (a => (a, ViewForAnnotation (a)));

		// A tap on an annotation from the device.
		internal void TapAnnotation (IMKAnnotation annotation)
		{
			if (selected.Contains (annotation))
				DeselectAnnotation (annotation, true);
			else
				SelectAnnotation (annotation, true);
		}
	}
}
