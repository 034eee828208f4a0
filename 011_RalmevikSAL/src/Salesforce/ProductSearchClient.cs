/*
 * Runs product searches against the ProductSearch endpoint and its availability, images, prices,
 * represented_products and variations sub-paths. Every public method sends its arguments through
 * BuildQuery. BuildQuery always sets start and count and adds each optional key only when it has a
 * value. It then calls BuildRefineQuery, which turns the refinement dictionary into numbered
 * refine_N parameters. The sub-path methods pass null for the options they do not expose, so those
 * keys never reach their queries.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL.Clients;
using Ralmevik.SAL.Exceptions;
using Ralmevik.SAL.Extensions;
using Ralmevik.SAL.Interfaces;

namespace Ralmevik.SAL.Salesforce
{
    public class ProductSearchClient : SalesforceClient, IProductSearchClient
    {
        #region Query Parameter Constants

        public const string QQuery = "q";
        public const string LocaleQuery = "locale";
        /// <summary>
        /// Only the first refinement uses this name directly; later refinements are named refine_2,
        /// refine_3 and so on inside BuildRefineQuery.
        /// </summary>
        public const string RefineQuery = "refine_1";
        public const string SortQuery = "sort";
        public const string StartQuery = "start";
        public const string CountQuery = "count";
        public const string ExpandQuery = "expand";
        public const string CurrencyQuery = "currency";

        #endregion

        #region Path Segment Constants

        public const string AvailabilitySegment = "availability";
        public const string ImagesSegment = "images";
        public const string PricesSegment = "prices";
        public const string RepresentedProductsSegment = "represented_products";
        public const string VariationsSegment = "variations";

        #endregion

        public ProductSearchClient(IEnvironmentConfig configuration, ISecureStorageProvider secureStorage, 
            IConnectionStatusProvider connectionStatusProvider) : base(configuration, secureStorage, connectionStatusProvider)
        {
            // Empty
        }

        /// <summary>
        /// Writes one refine_N entry per refinement key, numbered from 1 in the dictionary's
        /// enumeration order, with each value written as key=value1|value2. For example, {color:
        /// [red, blue], size: [M]} gives refine_1 = color=red|blue and refine_2 = size=M. refine
        /// must not be null because it is enumerated directly; BuildQuery only calls this with a
        /// non-empty dictionary. A key with an empty value list produces an empty string for its
        /// refine_N.
        /// </summary>
        private void BuildRefineQuery(Dictionary<string, string> query, Dictionary<string, List<string>>? refine = null)
        {
            var order = 1;
            foreach (var refineLine in refine)
            {
                var refinedValue = "";
                var valueOrder = 1;
                foreach (var value in refineLine.Value)
                {
                    // The first value starts the string with key=, and each later value is
                    // appended after a pipe; valueOrder only has to move past 1 once.
                    if (valueOrder == 1)
                    {
                        refinedValue = refineLine.Key + "=" + value;
                        valueOrder++;
                    }
                    else
                    {
                        refinedValue += "|" + value;
                    }
                }
                
                // Both branches produce the name refine_{order}; case 1 uses the constant, which
                // holds that same name.
                switch (order)
                {
                    case 1:
                        query[RefineQuery] = refinedValue;
                        break;

                    default:
                        query[$"refine_{order}"] = refinedValue;
                        break;
                }

                order++;
            }
        }
        
        private Dictionary<string, string> BuildQuery(string? q = null, Dictionary<string, List<string>>? refine = null, 
            string? sort = null, int start = 0, int count = 10, List<string>? expand = null, string? currency = null, 
            string? locale = null, string? storeId = null)
        {
            // count and start are always present, so a call with no arguments still sends count=10
            // and start=0.
            var elements = new Dictionary<string, string>
            {
                {CountQuery, count.ToString()}, 
                {StartQuery, start.ToString()}
            };

            // Each optional parameter below is skipped when it is null or empty, so an absent
            // filter is left out of the query instead of being sent as a blank value.
            if (!string.IsNullOrEmpty(q))
            {
                elements["q"] = q;
            }
            
            if (refine != null && refine.Any())
            {
                BuildRefineQuery(elements, refine);
            }

            if (!string.IsNullOrEmpty(sort))
            {
                elements[SortQuery] = sort;
            }

            if (expand != null && expand.Any())
            {
                // expand reaches AppendToQueryParameters only when it holds at least one item, so
                // an empty list adds no expand key.
                elements.AppendToQueryParameters(ExpandQuery, expand);
            }

            if (!string.IsNullOrEmpty(currency))
            {
                elements[CurrencyQuery] = currency;
            }

            if (!string.IsNullOrEmpty(locale))
            {
                elements[LocaleQuery] = locale;
            }
            
            if (!string.IsNullOrEmpty(storeId))
            {
                // Only GetProductSearchAsync can supply a store id; every sub-path method passes
                // null here.
                elements["sid"] = storeId;
            }

            return elements;
        }

        /// <summary>
        /// The only search method that forwards expand, currency and storeId; its query goes to the
        /// base ProductSearch path with no extra segment.
        /// </summary>
        public Task<ProductSearchResult> GetProductSearchAsync(string? q = null, Dictionary<string, List<string>>? refine = null,
            string? sort = null, int start = 0, int count = 10, List<string>? expand = null, string? currency = null, 
            string? locale = null, string? storeId = null)
        {
            var query = BuildQuery(q, refine, sort, start, count, expand, currency, locale, storeId);

            return RequestDataAsync<ProductSearchResult> (EndpointDefinitions.ProductSearch, HttpMethod.Get, queryParams: query);
        }

        public Task<ProductSearchResult> GetProductSearchAvailabilityAsync(string? q = null, 
            Dictionary<string, List<string>>? refine = null, string? sort = null, int start = 0, 
            int count = 10, string? locale = null)
        {
            // expand, currency and storeId are passed as null, so BuildQuery leaves those keys
            // out; the images, represented_products and variations methods build their queries the
            // same way.
            var query = BuildQuery(q, refine, sort, start, count, null, null, locale, null);

            return RequestDataAsync<ProductSearchResult>(EndpointDefinitions.ProductSearch, HttpMethod.Get, new[]{AvailabilitySegment},
                query);
        }

        public Task<ProductSearchResult> GetProductSearchImagesAsync(string? q = null, 
            Dictionary<string, List<string>>? refine = null, string? sort = null, int start = 0, 
            int count = 10, string? locale = null)
        {
            var query = BuildQuery(q, refine, sort, start, count, null, null, locale, null);

            return RequestDataAsync<ProductSearchResult>(EndpointDefinitions.ProductSearch, HttpMethod.Get, new[]{ImagesSegment}, 
                query);        
        }

        public Task<ProductSearchResult> GetProductSearchPricesAsync(string? q = null, 
            Dictionary<string, List<string>>? refine = null, string? sort = null, int start = 0, 
            int count = 10, string? currency = null, string? locale = null)
        {
            // Unlike the other sub-path methods, this one forwards currency into the query.
            var query = BuildQuery(q, refine, sort, start, count, null, currency, locale, null);

            return RequestDataAsync<ProductSearchResult>(EndpointDefinitions.ProductSearch, HttpMethod.Get, new[]{PricesSegment}, 
                query);      
        }

        public Task<ProductSearchResult> GetProductSearchRepresentedProductsAsync(string? q = null, 
            Dictionary<string, List<string>>? refine = null, string? sort = null, int start = 0, 
            int count = 10, string? locale = null)
        {
            var query = BuildQuery(q, refine, sort, start, count, null, null, locale, null);

            return RequestDataAsync<ProductSearchResult>(EndpointDefinitions.ProductSearch, HttpMethod.Get, 
                new[]{RepresentedProductsSegment}, query);  
        }

        public Task<ProductSearchResult> GetProductSearchVariationsAsync(string? q = null, 
            Dictionary<string, List<string>>? refine = null, string? sort = null, int start = 0, 
            int count = 10, string? locale = null)
        {
            var query = BuildQuery(q, refine, sort, start, count, null, null, locale, null);

            return RequestDataAsync<ProductSearchResult>(EndpointDefinitions.ProductSearch, HttpMethod.Get, 
                new[]{VariationsSegment}, query);          
        }
    }
}
