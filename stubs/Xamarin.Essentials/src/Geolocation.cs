// Stand-in for Xamarin.Essentials Location and Geolocation. The device stand-in has no GPS: its
// position is the one given in RALMEVIK_DEVICE_LOCATION ("latitude,longitude"), else unknown
// (null), as on a device that has no fix.
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Derives from the Microsoft.Maui location, so a position the view models hold passes
    /// straight to the views and cells that name the Maui type.
    /// </summary>
    public class Location : Microsoft.Maui.Devices.Sensors.Location
    {
        public Location()
        {
        }

        public Location(double latitude, double longitude) : base(latitude, longitude)
        {
        }
    }

    public enum GeolocationAccuracy
    {
        Best = 5
    }

    public class GeolocationRequest
    {
        /// <summary>Accuracy and timeout are moot here: there is no fix to wait for.</summary>
        public GeolocationRequest(GeolocationAccuracy accuracy, TimeSpan timeout)
        {
        }
    }

    public static class Geolocation
    {
        public static Task<Location> GetLastKnownLocationAsync() => Task.FromResult(DevicePosition());

        public static Task<Location> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken)
        {
            cancelToken.ThrowIfCancellationRequested();
            return Task.FromResult(DevicePosition());
        }

        static Location DevicePosition()
        {
            var text = System.Environment.GetEnvironmentVariable("RALMEVIK_DEVICE_LOCATION");
            var parts = text?.Split(',');
            if (parts?.Length == 2 &&
                double.TryParse(parts[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var lat) &&
                double.TryParse(parts[1].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var lon))
                return new Location(lat, lon);
            return null;
        }
    }
}
