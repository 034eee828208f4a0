using CoreLocation;
using MapKit;
using UIKit;

// Types StoreLocationTableViewCell.cs names.
namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>The store's pin on the cell's map: a fixed coordinate with a title and subtitle.</summary>
    public class StorePinAnnotation : MKAnnotation
    {
        readonly CLLocationCoordinate2D _coordinate;
        readonly string _title;
        readonly string _subtitle;

        public StorePinAnnotation(CLLocationCoordinate2D coordinate, string title, string subtitle)
        {
            _coordinate = coordinate;
            _title = title;
            _subtitle = subtitle;
        }

        public override CLLocationCoordinate2D Coordinate => _coordinate;

        public override string Title => _title;

        public override string Subtitle => _subtitle;
    }

    /// <summary>A map delegate that draws every pin (not the user's location) with the given image.</summary>
    public class MKMapViewDelegateEx : MKMapViewDelegate
    {
        const string PinIdentifier = nameof(StorePinAnnotation);
        readonly UIImage _pinImage;

        public MKMapViewDelegateEx(MKMapView mapView, UIImage pinImage)
        {
            _pinImage = pinImage;
        }

        public override MKAnnotationView GetViewForAnnotation(MKMapView mapView, IMKAnnotation annotation)
        {
            if (annotation is MKUserLocation)
                return null;
            return new MKAnnotationView(annotation, PinIdentifier) { Image = _pinImage };
        }
    }
}
