/*
 * Declares the Google place lookups used for address entry: predictions for a typed query, then
 * details or geocode data for a chosen place id.
 */
namespace Ralmevik.SAL.Interfaces.Google
{
    using System.Threading;
    using System.Threading.Tasks;

    using Ralmevik.DTO.Google;

    public interface IGeolocationClient
    {
        /// <summary>
        /// The implementation names this parameter query and always adds a country filter to it.
        /// </summary>
        Task<PlacePredictionsResult> GetPlacePredictionsAsync(string addressQuery, string[] types, CancellationToken token = default(CancellationToken));

        Task<PlaceDetailsResult> GetPlaceDetailsAsync(string placeId, CancellationToken token = default(CancellationToken));

        Task<PlaceGeocodeResult> GetPlaceGeocodeAsync(string placeId, CancellationToken token = default(CancellationToken));
    }
}
