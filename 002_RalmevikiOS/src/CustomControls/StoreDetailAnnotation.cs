/*
 * Map annotation placed, through SetCoordinate, at the coordinate passed to its constructor.
 */
using CoreLocation;
using MapKit;

namespace Ralmevik.iOS.CustomControls
{
    public partial class StoreDetailAnnotation : MKAnnotation
    {
        public StoreDetailAnnotation (CLLocationCoordinate2D coord)
        {
            SetCoordinate(coord);
        }
    }
}
