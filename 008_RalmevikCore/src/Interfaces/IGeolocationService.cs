namespace Ralmevik.Core.Interfaces
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    using Ralmevik.DTO;
    using Ralmevik.DTO.Google;

    /// <summary>
    /// Geolocation service.
    /// </summary>
    public interface IGeolocationService
    {
        /// <summary>
        /// Gets the place predictions async.
        /// </summary>
        /// <returns>The place predictions async.</returns>
        /// <param name="addressQuery">Address query.</param>
        /// <param name="types">Types.</param>
        /// <param name="token">Token.</param>
        Task<List<Prediction>> GetPlacePredictionsAsync(
            string addressQuery,
            string[] types,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Gets the place details async.
        /// </summary>
        /// <returns>The place details async.</returns>
        /// <param name="placeId">Place identifier.</param>
        /// <param name="token">Token.</param>
        Task<Address> GetPlaceDetailsAsync(
            string placeId,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Gets the place geocode async.
        /// </summary>
        /// <returns>The place geocode async.</returns>
        /// <param name="placeId">Place identifier.</param>
        /// <param name="token">Token.</param>
        Task<PlaceGeocodeResult> GetPlaceGeocodeAsync(
            string placeId,
            CancellationToken token = default(CancellationToken));
    }
}
