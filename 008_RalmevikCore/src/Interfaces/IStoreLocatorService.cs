namespace Ralmevik.Core.Interfaces
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using Ralmevik.DTO.Salesforce;

    /// <summary>
    /// Store locator service.
    /// </summary>
    public interface IStoreLocatorService
    {
        /// <summary>
        /// Gets the store async.
        /// </summary>
        /// <returns>The store async.</returns>
        /// <param name="id">Identifier.</param>
        Task<Store> GetStoreAsync(string id);

        /// <summary>
        /// Gets the product availability by store identifier async.
        /// </summary>
        /// <returns>The product availability by store identifier async.</returns>
        /// <param name="id">Identifier.</param>
        Task<Store> GetProductAvailabilityByStoreIdAsync(string id,
            string productId,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Gets the stores by identifiers async.
        /// </summary>
        /// <returns>The stores by identifiers async.</returns>
        /// <param name="ids">Identifiers.</param>
        Task<StoreResult> GetStoresByIdsAsync(List<string> ids);

        /// <summary>
        /// Gets the stores async.
        /// </summary>
        /// <returns>The stores async.</returns>
        /// <param name="latitude">Latitude.</param>
        /// <param name="longitude">Longitude.</param>
        /// <param name="countryCode">Country code.</param>
        /// <param name="postalCode">Postal code.</param>
        /// <param name="distanceUnit">Distance unit.</param>
        /// <param name="maxDistance">Max distance.</param>
        /// <param name="start">Start.</param>
        /// <param name="count">Count.</param>
        Task<StoreResult> GetStoresAsync(
            double? latitude = default(double?),
            double? longitude = default(double?),
            string countryCode = null,
            string postalCode = null,
            string distanceUnit = "mi",
            double? maxDistance = default(double?),
            int? start = default(int?),
            int? count = default(int?));

        /// <summary>
        /// Gets the store product availability async.
        /// </summary>
        /// <returns>The store product availability async.</returns>
        /// <param name="productId">Product identifier.</param>
        /// <param name="latitude">Latitude.</param>
        /// <param name="longitude">Longitude.</param>
        /// <param name="countryCode">Country code.</param>
        /// <param name="postalCode">Postal code.</param>
        /// <param name="distanceUnit">Distance unit.</param>
        /// <param name="maxDistance">Max distance.</param>
        /// <param name="start">Start.</param>
        /// <param name="count">Count.</param>
        Task<StoreResult> GetStoreProductAvailabilityAsync(
            string productId,
            double latitude,
            double longitude,
            string countryCode = null,
            string postalCode = null,
            string distanceUnit = "mi",
            double? maxDistance = default(double?),
            int? start = default(int?),
            int? count = default(int?));
    }
}
