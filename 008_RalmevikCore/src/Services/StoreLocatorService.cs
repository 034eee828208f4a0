/*
 * Exposes store lookups and in-store product availability from the _salesforceApi stores client.
 * Only GetStoreAsync goes through the base class's cache helper, keyed per store id. Every other
 * method forwards its arguments straight to the client and returns the client's task uncached.
 * Distance units default to the string "mi" wherever a distance applies.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL.Salesforce;
using Microsoft.Extensions.Caching.Memory;

namespace Ralmevik.Core.Services
{
    public class StoreLocatorService : BaseService, IStoreLocatorService
    {
        private readonly ISalesforceApi _salesforceApi;

        /// <summary>
        /// rootStore and memoryCache go to the base class, which provides
        /// GetFromCacheOrRequestAsync.
        /// </summary>
        public StoreLocatorService(ISalesforceApi salesforceApi,
                                   IRootStore rootStore,
                                   IMemoryCache memoryCache)
            : base(rootStore, memoryCache)
        {
            _salesforceApi = salesforceApi;
        }

        /// <summary>
        /// Cached per id through CachingConfiguration.StoreCacheKey(id), so repeated lookups of one
        /// store within StoreIdExpiration reuse the first response, and different ids get separate
        /// entries.
        /// </summary>
        public System.Threading.Tasks.Task<Store> GetStoreAsync(string id)
        {
            return GetFromCacheOrRequestAsync(CachingConfiguration.StoreCacheKey(id),
                () => _salesforceApi.StoresClient.GetStoreByIdAsync(id),
                CachingConfiguration.StoreIdExpiration);
        }

        /// <summary>
        /// Lookup by a list of ids. Unlike single lookups it isn't cached, so each call reaches the
        /// client and can see newer data than a cached GetStoreAsync result.
        /// </summary>
        public System.Threading.Tasks.Task<StoreResult> GetStoresByIdsAsync(System.Collections.Generic.List<string> ids)
        {
            return _salesforceApi.StoresClient.GetStoresByIdsAsync(ids);
        }

        /// <summary>
        /// Every filter is optional and is forwarded unchanged, nulls included; nothing is checked
        /// or defaulted here except distanceUnit.
        /// </summary>
        public System.Threading.Tasks.Task<StoreResult> GetStoresAsync(double? latitude = null,
                                                                       double? longitude = null,
                                                                       string countryCode = null,
                                                                       string postalCode = null,
                                                                       string distanceUnit = "mi",
                                                                       double? maxDistance = null,
                                                                       int? start = null,
                                                                       int? count = null)
        {
            return _salesforceApi.StoresClient.GetStoresAsync(
                latitude,
                longitude,
                countryCode,
                postalCode,
                distanceUnit,
                maxDistance,
                start,
                count);
        }

        /// <summary>
        /// Unlike GetStoresAsync, latitude and longitude are required here; the remaining filters
        /// are optional and forwarded unchanged.
        /// </summary>
        public System.Threading.Tasks.Task<StoreResult> GetStoreProductAvailabilityAsync(string productId,
                                                                                         double latitude,
                                                                                         double longitude,
                                                                                         string countryCode = null,
                                                                                         string postalCode = null,
                                                                                         string distanceUnit = "mi",
                                                                                         double? maxDistance = null,
                                                                                         int? start = null,
                                                                                         int? count = null)
        {
            return _salesforceApi.StoresClient.GetStoreProductAvailabilityAsync(
                productId,
                latitude,
                longitude,
                countryCode,
                postalCode,
                distanceUnit,
                maxDistance,
                start,
                count);
        }

        /// <summary>
        /// The only method in this class that forwards a cancellation token to the client.
        /// </summary>
        public System.Threading.Tasks.Task<Store> GetProductAvailabilityByStoreIdAsync(string id,
                                                                                       string productId,
                                                                                       System.Threading.CancellationToken token = default)
        {
            return _salesforceApi.StoresClient.GetProductAvailabilityByStoreIdAsync(id, productId, token);
        }
    }
}
