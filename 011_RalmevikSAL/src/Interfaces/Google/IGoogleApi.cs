/*
 * Exposes the Google geolocation client as a single property.
 */
namespace Ralmevik.SAL.Interfaces.Google
{
    public interface IGoogleApi
    {
        IGeolocationClient GeolocationClient { get; }
    }
}
