/*
 * Converts the inherited Google geolocation lookup into the app's GoogleCoordinates type by
 * copying latitude, longitude and accuracy out of the raw result.
 */
using Ralmevik.DTO;
using Ralmevik.DTO.Model;
using Ralmevik.DTO.Models;
using Ralmevik.DTO.Google;
using Ralmevik.SAL.Interfaces;
using Ralmevik.SAL.Interfaces.Google;
using Flurl;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Ralmevik.DTO.Responses;
using Ralmevik.SAL.Tools.Constants;

namespace Ralmevik.SAL.Clients.Google
{
    public class GoogleLocationClient : GoogleClient, IGoogleLocationClient
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<GoogleCoordinates> GetLocationAsync(CancellationToken token = default)
        {
            // A new object is created up front, so the caller always gets a GoogleCoordinates and
            // never null.
            GoogleCoordinates mapResults = new GoogleCoordinates();

            GeolocationResult googleResult = await GetGoogleLocationAsync(token);
            // When the result or its location is null, the coordinates keep their default values.
            if ((googleResult != null) && (googleResult.location != null))
            {
                mapResults.Latitude = googleResult.location.lat;
                mapResults.Longitude = googleResult.location.lng;
                mapResults.Accuracy = googleResult.accuracy;
            }
            return mapResults;
        }
    }
}
