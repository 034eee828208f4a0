/*
 * Reads product data from the Products endpoint: a single product, several products at once, and
 * per-product sub-resources for availability, images, prices, promotions, shipping methods and
 * variations. Each method starts a new query dictionary with its scalar options and adds
 * list-valued options through AppendToQueryParameters. It then passes the product id, optionally
 * followed by a sub-resource segment, as path segments to RequestDataAsync. Several ids are
 * combined into one parenthesised, comma-separated segment.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL.Clients;
using Ralmevik.SAL.Exceptions;
using Ralmevik.SAL.Extensions;
using Ralmevik.SAL.Interfaces;
using Ralmevik.SAL.Salesforce;

namespace Ralmevik.SAL.Salesforce
{
    public class ProductsClient : SalesforceClient, IProductsClient
    {
        #region Query Parameter Constants

        private const string Expand = "expand";
        /// <summary>
        /// A list-valued key; the lists sent under it and under expand go through
        /// AppendToQueryParameters rather than the dictionary initializer.
        /// </summary>
        private const string InventoryIds = "inventory_ids";

        // Product(s) Query Parameters
        private const string Currency = "currency";
        private const string Locale = "locale";
        private const string AllImages = "all_images";

        // Product(s) Images and Variations Query Parameters
        private const string VariationAttribute = "variation_attribute";
        /// <summary>
        /// Query key under which GetProductImagesAsync sends the viewType list.
        /// </summary>
        private const string Type = "type";

        #endregion

        #region Path Segment Constants

        // Product(s) Availability Path Segment
        private const string AvailabilitySegment = "availability";

        // Product(s) Images Path Segment
        private const string ImagesSegment = "images";

        // Product(s) Prices Path Segment
        private const string PricesSegment = "prices";

        // Product(s) Promotions Path Segment
        private const string PromotionsSegment = "promotions";

        // Product(s) Shipping Method(s) Path Segment
        private const string ShippingMethodSegment = "shipping_methods";

        // Product(s) Variations Path Segment
        private const string VariationsSegment = "variations";

        #endregion

        public ProductsClient(IEnvironmentConfig configuration, ISecureStorageProvider secureStorage,
            IConnectionStatusProvider connectionStatusProvider) : base(configuration, secureStorage, connectionStatusProvider)
        {
            // Empty
        }

        /// <summary>
        /// Builds the same query as GetProductByIdAsync minus the store id, but addresses many
        /// products in one request by packing their ids into a single segment.
        /// </summary>
        public Task<ProductResult> GetProductsByIdsAsync(List<string> ids, List<string>? expand = null,
            List<string>? inventoryIds = null, string? currency = null, string? locale = null, bool? allImages = null,
            CancellationToken token = default)
        {
            var query = new Dictionary<string, string>
            {
                {Currency, currency}, 
                {Locale, locale},
                {AllImages, allImages.GetValueOrDefault().ToString()}
            };

            query.AppendToQueryParameters(Expand, expand);
            query.AppendToQueryParameters(InventoryIds, inventoryIds);

            // ids [a, b, c] become the segment (a,b,c); an empty list gives ().
            var idString = string.Join(",", ids);
            var idWithWhiteSpace = "(" + idString + ")";

            return RequestDataAsync<ProductResult>(EndpointDefinitions.Products, HttpMethod.Get,
                new[] { idWithWhiteSpace }, query, token: token);
        }

        public Task<Product> GetProductByIdAsync(string id, string? storeId = null, List<string>? expand = null, 
            List<string>? inventoryIds = null, string? currency = null, string? locale = null, bool? allImages = null,
            CancellationToken token = default)
        {
            var query = new Dictionary<string, string>
            {
                {Currency, currency}, 
                {Locale, locale},
                {AllImages, allImages.GetValueOrDefault().ToString()}
            };

            query.AppendToQueryParameters(Expand, expand);
            query.AppendToQueryParameters(InventoryIds, inventoryIds);

            // The store id is sent as sid only when it is non-empty; a null storeId leaves the
            // query the same as GetProductsByIdsAsync builds it.
            if (!string.IsNullOrEmpty(storeId))
            {
               query.Add("sid", storeId);
            }

            return RequestDataAsync<Product>(EndpointDefinitions.Products, HttpMethod.Get, new[] { id }, query, token: token);
        }

        public Task<Product> GetProductAvailabilityAsync(string id, List<string>? inventoryIds = null, string? locale = null, 
            CancellationToken token = default)
        {
            var query = new Dictionary<string, string>
            {
                {Locale, locale}
            };

            query.AppendToQueryParameters(InventoryIds, inventoryIds);

            // The id comes first and the sub-resource name second; every per-product method in
            // this class follows this order.
            return RequestDataAsync<Product>(EndpointDefinitions.Products, HttpMethod.Get,
                new[] { id, AvailabilitySegment }, query, token: token);
        }

        public Task<Product> GetProductImagesAsync(string id, List<string>? viewType = null, bool? allImages = null,
            string? variationAttribute = null, string? locale = null, CancellationToken token = default)
        {
            // variation_attribute is added even when it is null; all_images follows the same
            // null-to-False rule as the product lookups.
            var query = new Dictionary<string, string>
            {
                {Locale, locale}, 
                {VariationAttribute, variationAttribute},
                {AllImages, allImages.GetValueOrDefault().ToString()}
            };

            // The viewType list is sent under the key type.
            query.AppendToQueryParameters(Type, viewType);

            return RequestDataAsync<Product> (EndpointDefinitions.Products, HttpMethod.Get, new[] { id, ImagesSegment }, query, token: token);
        }

        public Task<Product> GetProductPricesAsync(string id, string? locale = null, CancellationToken token = default)
        {
            var query = new Dictionary<string, string>
            {
                {Locale, locale}
            };

            // The prices, promotions and variations requests differ only in the segment after the
            // id and in which of locale and currency they send.
            return RequestDataAsync<Product>(EndpointDefinitions.Products, HttpMethod.Get,
                new[] { id, PricesSegment }, query, token: token);
        }

        public Task<Product> GetProductPromotionsAsync(string id, string? currency = null, string? locale = null, 
            CancellationToken token = default)
        {
            var query = new Dictionary<string, string>
            {
                {Currency, currency}, 
                {Locale, locale}
            };

            return RequestDataAsync<Product>(EndpointDefinitions.Products, HttpMethod.Get,
                new[] { id, PromotionsSegment }, query, token: token);
        }

        /// <summary>
        /// The only method here without a query dictionary; just the id and the shipping_methods
        /// segment are sent.
        /// </summary>
        public Task<ShippingMethodResult> GetProductShippingMethodsAsync(string id, CancellationToken token = default)
        {
            return RequestDataAsync<ShippingMethodResult>(EndpointDefinitions.Products, HttpMethod.Get,
                new[] { id, ShippingMethodSegment }, token: token);
        }

        public Task<Product> GetProductVariationsAsync(string id, string? locale = null, CancellationToken token = default)
        {
            var query = new Dictionary<string, string>
            {
                {Locale, locale}
            };

            return RequestDataAsync<Product>(EndpointDefinitions.Products, HttpMethod.Get,
                new[] { id, VariationsSegment }, query, token: token);
        }
    }
}
