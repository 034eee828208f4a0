/*
 * Map region request: a Xamarin.Essentials location and a radius around it.
 */
using Xamarin.Essentials;

namespace Ralmevik.Core.Models
{
    public class MapViewRegionArgs
    {
		public Location Position { get; set; }
		public double Radius { get; set; }
    }
}
