/*
 * Holds the cache key strings and expiration times shared by the API clients. Fixed keys are plain
 * strings. Keys for per-item or per-range data are built by methods that append their arguments to
 * a fixed prefix, so each id, page range or date range gets its own entry. Expirations are
 * computed properties, so a new TimeSpan is built on each read.
 */
using System;
using Microsoft.Extensions.Caching.Memory;
using System.Collections.Generic;

namespace Ralmevik.Core
{
    public static class CachingConfiguration
    {
        // cache entry keys used from the api client classes
        public static readonly string PoolProfileListCacheKey = "GetPoolProfileListAsync";
        /// <summary>
        /// For example, id "42" gives "GetPoolProfileAsync42"; a null id gives just the prefix.
        /// </summary>
        public static string GetPoolProfileCacheKey(string id) => $"GetPoolProfileAsync{id}";
        public static readonly string RewardsCacheKey = "GetRewardsAsync";
        public static readonly string LoaltyProfileCacheKey = "GetLoyaltyProfileAsync";
        public static readonly string AccountSummaryCacheKey = "AccountSummaryCacheKey";
        public static readonly string HomeCacheKey = "GetHomePageDataAsync";

        public static string GetOrderCacheKey(string orderId) => $"GetOrderAsync{orderId}";
        /// <summary>
        /// The two numbers are appended with no separator: start 0 and to 20 give
        /// "GetOrdersAsync020".
        /// </summary>
        public static string GetOrderListCacheKey(int start, int to) => $"{"GetOrdersAsync"}{start}{to}";
        public static string GetAddressListKey(string id) => $"GetAllAddressesAsync{id}";
        public static string GetPaymentListKey(string id) => $"GetAllPaymentInstrumentsAsync{id}";
        public static readonly string PoolTypesCacheKey = "PoolTypesCacheKey";
        public static readonly string PoolSanitizersCacheKey = "GetSanitizersAsync";
        public static readonly string PoolSurfacesCacheKey = "GetSurfacesAsync";
        public static readonly string AppLaunchCacheKey = "GetAppLaunchAsync";
        public static string CategoriesCacheKey = "GetCategories";
        public static string CategoryBrandsCacheKey = "CategoryBrandsCacheKey";
        /// <summary>
        /// Ids are joined with commas in list order, so ["a","b"] gives "a,b-IProductsClient". The
        /// same ids in another order map to a different entry, and a null list throws.
        /// </summary>
        public static string ProductListDetailsCacheKey(List<string> ids) => $"{string.Join(',', ids)}-IProductsClient";
        /// <summary>
        /// Unlike the other per-id keys, this one puts a colon between the prefix and the id.
        /// </summary>
        public static string StoreCacheKey(string id) => $"GetStoreByIdAsync:{id}";
        /// <summary>
        /// Only the calendar day of each bound is kept, as eight digits. Ranges that differ only in
        /// time of day share one entry.
        /// </summary>
        public static string WaterTestHistoryCacheKey(DateTime startDate, DateTime endDate) => $"GetWaterTestHistoryAsync{startDate.ToString("yyyyMMdd")}{endDate.ToString("yyyyMMdd")}";

        // caching durations
        public static TimeSpan LoyaltyProfileExpiration => TimeSpan.FromMinutes(5);
        /// <summary>
        /// Values here range from ten seconds for address and payment lists to five days for launch
        /// and static pool profile data.
        /// </summary>
        public static TimeSpan BrandsExpiration => TimeSpan.FromMinutes(30);
        public static TimeSpan PoolProfileExpiration => TimeSpan.FromMinutes(30);
        public static TimeSpan BillingProfileExpiration => TimeSpan.FromMinutes(30);
        public static TimeSpan AlageStatusExpiration => TimeSpan.FromMinutes(30);
        public static TimeSpan OrderExpiration => TimeSpan.FromMinutes(30);
        public static TimeSpan OrderListExpiration => TimeSpan.FromMinutes(5);
        public static TimeSpan AllRewardsExpiration => TimeSpan.FromMinutes(30);
        public static TimeSpan ShippingProfileExpiration => TimeSpan.FromMinutes(30);
        public static TimeSpan HomeExpiration => TimeSpan.FromMinutes(30);
        public static TimeSpan AccountExpiration => TimeSpan.FromMinutes(30);
        public static TimeSpan WaterTestHistoryExpiration => TimeSpan.FromMinutes(30);
        public static TimeSpan StaticPoolProfileDataExpiration => TimeSpan.FromDays(5);
        public static TimeSpan StoreCacheExpiration => TimeSpan.FromMinutes(30);
        public static TimeSpan AppVersionCheckExpiration => TimeSpan.FromHours(4);
        public static TimeSpan CategoriesExpiration => TimeSpan.FromHours(24);
        public static TimeSpan AppLaunchExpiration => TimeSpan.FromDays(5);
        public static TimeSpan StoreIdExpiration => TimeSpan.FromDays(1);
        public static TimeSpan ProdutListDetailsExpiration => TimeSpan.FromMinutes(10);
        public static TimeSpan AddressListExpiration => TimeSpan.FromSeconds(10);
        public static TimeSpan PaymentListExpiration => TimeSpan.FromSeconds(10);
    }
}
