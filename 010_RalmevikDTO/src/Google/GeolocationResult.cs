/*
 * Wraps the coordinates returned by a geolocation lookup.
 */
namespace Ralmevik.DTO.Google
{
    public class GeolocationResult
    {
        public GoogleCoordinates Location { get; set; }
    }
}
