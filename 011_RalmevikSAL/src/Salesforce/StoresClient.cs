/*
 * Looks up stores through the Stores endpoint in three ways: by location near coordinates or a
 * postal code, by one id or several ids, and together with a product's availability. Location
 * searches start from country_code, postal_code and distance_unit, then add numeric options only
 * when they are given, formatting doubles with the invariant culture. The product-aware calls send
 * the product id under the pid key, either alongside a location search or with a single store id
 * as the path segment.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL.Clients;
using Ralmevik.SAL.Exceptions;
using Ralmevik.SAL.Interfaces;

namespace Ralmevik.SAL.Salesforce
{
    public class StoresClient : SalesforceClient, IStoresClient
    {
        #region Query Parameter Constants

        // Stores Query Parameters
        private const string Latitude = "latitude";
        private const string Longitude = "longitude";
        private const string CountryCode = "country_code";
        private const string PostalCode = "postal_code";
        private const string DistanceUnit = "distance_unit";
        private const string MaxDistance = "max_distance";
        private const string Start = "start";
        private const string Count = "count";

        //GetProductAvailabilityByStoreId
        private const string ProductId = "pid";

        #endregion

        public StoresClient(IEnvironmentConfig configuration, ISecureStorageProvider secureStorage, 
            IConnectionStatusProvider connectionStatusProvider) : base(configuration, secureStorage, connectionStatusProvider)
        {
            // Empty
        }

        /// <summary>
        /// Latitude and longitude are required here, unlike in GetStoresAsync, so every
        /// availability search is centred on a coordinate.
        /// </summary>
        public Task<StoreResult> GetStoreProductAvailabilityAsync(string productId, double latitude,
            double longitude, string? countryCode = null, string? postalCode = null,
            string distanceUnit = "mi", double? maxDistance = null, int? start = null, int? count = null,
            CancellationToken token = default)
        {
            // distanceUnit defaults to mi; country_code and postal_code are added even when they
            // are null.
            var query = new Dictionary<string, string>
            {
                {CountryCode, countryCode}, 
                {PostalCode, postalCode}, 
                {DistanceUnit, distanceUnit}
            };

            // The invariant culture keeps the decimal point fixed, so 45.5 is sent as 45.5 even
            // where the current culture would write 45,5.
            query.Add(Latitude, latitude.ToString(CultureInfo.InvariantCulture));
            query.Add(Longitude, longitude.ToString(CultureInfo.InvariantCulture));
            // Each optional numeric key is added only when it has a value, so no blank
            // max_distance, start or count is sent.
            if (maxDistance != null) query.Add(MaxDistance, maxDistance.Value.ToString(CultureInfo.InvariantCulture));
            if (start != null)
            {
                query.Add(Start, start.Value.ToString());
            }

            if (count != null)
            {
                query.Add(Count, count.Value.ToString());
            }

            // Salesforce likes using the term pid for the Product Id when it comes to the stores..
            query.Add(ProductId, productId);
            
            return RequestDataAsync<StoreResult> (EndpointDefinitions.Stores, HttpMethod.Get,   queryParams: query, token: token);
        }

        public Task<StoreResult> GetStoresAsync (double? latitude = null, double? longitude = null, string? countryCode = null, 
            string? postalCode = null, string distanceUnit = "mi", double? maxDistance = null, int? start = null,
            int? count = null, CancellationToken token = default)
        {
            var query = new Dictionary<string, string>
            {
                {CountryCode, countryCode}, 
                {PostalCode, postalCode}, 
                {DistanceUnit, distanceUnit}
            };

            // Follows the same null-skipping rules as the availability search, but the coordinates
            // are optional here too, so a call may carry only country_code and postal_code.
            if (latitude != null) query.Add(Latitude, latitude.Value.ToString(CultureInfo.InvariantCulture));
            if (longitude != null) query.Add(Longitude, longitude.Value.ToString(CultureInfo.InvariantCulture));
            if (maxDistance != null) query.Add(MaxDistance, maxDistance.Value.ToString(CultureInfo.InvariantCulture));
            if (start != null) query.Add(Start, start.Value.ToString());
            if (count != null) query.Add(Count, count.Value.ToString());

            return RequestDataAsync<StoreResult> (EndpointDefinitions.Stores, HttpMethod.Get,   queryParams: query, token: token);
        }

        public Task<Store> GetStoreByIdAsync(string id, CancellationToken token = default)
        {
            return RequestDataAsync<Store>(EndpointDefinitions.Stores, HttpMethod.Get, new[] { id }, token: token);
        }

        public Task<StoreResult> GetStoresByIdsAsync(List<string> ids, CancellationToken token = default)
        {
            // ids [a, b] become the single segment (a,b).
            var idString = string.Join(",", ids);
            var idWithWhiteSpace = "(" + idString + ")";

            return RequestDataAsync<StoreResult>(EndpointDefinitions.Stores, HttpMethod.Get, new[] { idWithWhiteSpace }, token: token);
        }

        public Task<Store> GetProductAvailabilityByStoreIdAsync(string id, string productId, CancellationToken token = default)
        {
            // The store id is the only path segment and the product goes into the query as pid,
            // whereas the location-based availability search sends pid alongside coordinates.
            var segments = new[] { id };
            var query = new Dictionary<string, string> { { ProductId, productId } };

            return RequestDataAsync<Store>(EndpointDefinitions.Stores, HttpMethod.Get, segments, query, token: token);
        }
    }
}
