using System;
using Xamarin.Essentials;

namespace Ralmevik.Core.Tools.Helpers
{
    public static class GeolocationHelpers
    {
        public enum Unit
        {
            Miles,
            Kilometers,
            NauticalMiles
        }


        /// <summary>
        /// Calculates the distance beetween two points on earth using the spherical law of cosines.
        /// </summary>
        /// <param name="lat1">Latitude of the first point</param>
        /// <param name="lon1">Longitude of the first point</param>
        /// <param name="lat2">Latitude of the second point</param>
        /// <param name="lon2">Longitude of the second point</param>
        /// <param name="unit">If the result is returned in miles, kilometers or nautical miles</param>
        /// <returns>Returns the distance in miles, kilometers or nautical miles</returns>
        public static double Distance(double lat1, double lon1, double lat2, double lon2, Unit unit)
        {
            var Θ = lon1 - lon2;
            var r = Math.Sin(Deg2rad(lat1)) * Math.Sin(Deg2rad(lat2)) + Math.Cos(Deg2rad(lat1)) * Math.Cos(Deg2rad(lat2)) * Math.Cos(Deg2rad(Θ));
            // Rounding can push r a hair past 1 for identical or near points, and Acos would then
            // return NaN.
            r = Math.Max(-1.0, Math.Min(1.0, r));

            r = Math.Acos(r);
            r = Rad2deg(r);
            // Degrees of arc times 60 gives nautical miles, and 1.1515 turns that into statute
            // miles; one degree is about 69.09 miles.
            r = r * 60 * 1.1515;

            // Miles is the default, so any value other than the two handled leaves the result in
            // miles.
            switch (unit)
            {
                case Unit.Kilometers:
                    r = r * 1.609344;
                    break;
                case Unit.NauticalMiles:
                    r = r * 0.8684;
                    break;
                default:
                    break;
            }

            return r;

        }

        private static double Deg2rad(double deg)
        {
            return (deg * Math.PI / 180.0);
        }

        private static double Rad2deg(double rad)
        {
            return (rad / Math.PI * 180.0);
        }

        public static double ConvertMilesToKilometers(double miles) =>
            miles * 1.609344;

        public static double ConvertKilometersToMiles(double kilometers) =>
            kilometers * 0.621371192;

        public static double ConvertMetersToMiles(double meters) =>
            meters / 1609.344;

        /// <summary>
        /// Uses a 3960-mile earth radius, so 69.1 miles gives about 1 degree.
        /// </summary>
        public static double MilesToLatitudeDegrees(double miles)
        {
            double earthRadius = 3960.0; // in miles
            double radiansToDegrees = 180.0 / Math.PI;
            return miles / earthRadius * radiansToDegrees;
        }

        /// <summary>
        /// Degrees widen toward the poles; at 60° latitude, 34.55 miles spans about 1 degree of
        /// longitude.
        /// </summary>
        public static double MilesToLongitudeDegrees(double miles, double atLatitude)
        {
            double earthRadius = 3960.0; // in miles
            double degreesToRadians = Math.PI / 180.0;
            double radiansToDegrees = 180.0 / Math.PI;
            // derive the earth's radius at that point in latitude
            double radiusAtLatitude = earthRadius * Math.Cos(atLatitude * degreesToRadians);
            return miles / radiusAtLatitude * radiansToDegrees;
        }
    }
}
