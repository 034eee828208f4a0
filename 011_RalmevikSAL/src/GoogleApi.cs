/*
 * Holds the geolocation client passed to the constructor and exposes it through IGoogleApi; the
 * property can be set only inside the class.
 */
using Ralmevik.SAL.Interfaces.Google;

namespace Ralmevik.SAL
{
    public class GoogleApi : IGoogleApi
    {
        public IGeolocationClient GeolocationClient { get; private set; }

        public GoogleApi(IGeolocationClient geolocationClient)
        {
            GeolocationClient = geolocationClient;
        }
    }
}
