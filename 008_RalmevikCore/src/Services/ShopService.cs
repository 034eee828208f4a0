/*
 * Fronts catalog, search, review and order calls for view models, turning 1-based page numbers
 * into offsets and mapping a private brands category id onto the public one. Category lookups and
 * multi-product fetches go through the base class's cache helper with CachingConfiguration keys
 * and expirations. Searches, single products, reviews and orders go straight to the _salesforceApi
 * or _yotpoApi clients. Lists of product ids are fetched in parallel batches of 24 and reassembled
 * in the caller's order. Recent searches live in the root store's search suggestion store:
 * SaveSearchSuggestionAsync caps that store, and GetSearchSuggestionsAsync reads it back newest
 * first when a query is too short to search.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Stores;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.DTO.Salesforce;
using Ralmevik.DTO.Yotpo;
using Ralmevik.SAL;
using Ralmevik.SAL.Salesforce;
using Ralmevik.SAL.Yotpo;
using Microsoft.Extensions.Caching.Memory;
using Product = Ralmevik.DTO.Salesforce.Product;

namespace Ralmevik.Core.Services
{
    public class ShopService : BaseService, IShopService
    {
        /// <summary>
        /// Refinement key that GetProductsByCategoryAsync uses to limit a search to one category
        /// id.
        /// </summary>
        private const string _cgIdParam = "cgid";
        /// <summary>
        /// Refinement key that GetProductsByBrandAsync uses to limit a search to one manufacturer
        /// name.
        /// </summary>
        private const string _manufacturerParam = "c_manufacturer";

        private readonly ISalesforceApi _salesforceApi;
        private readonly IYotpoApi _yotpoApi;

        /// <summary>
        /// Resolved from the base class's rootStore on every access rather than captured once in
        /// the constructor.
        /// </summary>
        private SearchSuggestionStore _searchSuggestionStore => rootStore.SearchSuggestionStore;

        /// <summary>
        /// Callers may pass this category id, but it is looked up and searched as _brandsCategoryId
        /// instead. The match ignores case, so "a-99" redirects too.
        /// </summary>
        private const string _brandsCategoryRedirectId = "A-99";
        private const string _brandsCategoryId = "B";

        /// <summary>
        /// Expansions requested on searches and product fetches, so results come back with images,
        /// prices, variations and availability. The same list instance is handed to every call, so
        /// changing it changes all later requests. FilterProductsAsync is the one search that
        /// passes no expansions.
        /// </summary>
        private List<string> _expandList = new List<string>
        {
            "images",
            "prices",
            "variations",
            "availability"
        };

        /// <summary>
        /// The base class receives the root store and memory cache behind the cache helper and
        /// _searchSuggestionStore; the two API clients are kept here.
        /// </summary>
        public ShopService(ISalesforceApi salesforceApi,
            IYotpoApi yotpoApi,
            IRootStore rootStore,
            IMemoryCache memoryCache)
            : base(rootStore, memoryCache)
        {
            _salesforceApi = salesforceApi;
            _yotpoApi = yotpoApi;
        }

        /// <summary>
        /// Despite the name, returns the children of the root categories: each root in the cached
        /// category tree is flattened into its Categories list. Roots whose Categories is null are
        /// skipped, so SelectMany doesn't throw on them. The whole tree is cached under one key, so
        /// all callers share one request until CategoriesExpiration passes.
        /// </summary>
        private async Task<IEnumerable<Category>> GetTopLevelCategoriesAsync(CancellationToken token = default)
        {
            return (await GetFromCacheOrRequestAsync(CachingConfiguration.CategoriesCacheKey,
                        () => _salesforceApi.CategoriesClient.GetCategories(3, token: token),
                        CachingConfiguration.CategoriesExpiration)).Categories
                .Where(c => c.Categories != null)
                .SelectMany(c => c.Categories);
        }

        /// <summary>
        /// Keeps only the flattened categories whose parent is "A" and that are flagged
        /// ShowInMobileAppMenu, in tree order; an empty tree gives an empty list.
        /// </summary>
        public async Task<List<Category>> GetShopCategoriesAsync(CancellationToken token = default)
        {
            var categories = (await GetTopLevelCategoriesAsync(token))
                .Where(c => c.ParentCategoryId == "A")
                .Where(c => c.ShowInMobileAppMenu);

            return categories.ToList();
        }

        /// <summary>
        /// Returns one category with its subtree, from cache or the client, using the category id
        /// itself as the cache key. categoryId must not be null, since Equals is called on it.
        /// </summary>
        public Task<Category> GetCategoryAsync(string categoryId, CancellationToken token = default)
        {
            //workaround for private extended categories like A-99 | 18.12.2020 14:16

            if (categoryId.Equals(_brandsCategoryRedirectId, StringComparison.InvariantCultureIgnoreCase))
            {
                // The redirect id is fetched and cached as _brandsCategoryId, so "A-99" and "B"
                // share one cache entry.
                return GetFromCacheOrRequestAsync(_brandsCategoryId,
                    () => _salesforceApi.CategoriesClient.GetCategoriesByIdAsync(_brandsCategoryId, 2,  token: token),
                    CachingConfiguration.CategoriesExpiration);
            }

            return GetFromCacheOrRequestAsync(categoryId,
                () => _salesforceApi.CategoriesClient.GetCategoriesByIdAsync(categoryId, 2, token: token),
                CachingConfiguration.CategoriesExpiration);
        }
        /// <summary>
        /// Free-text search. pageNumber is 1-based and becomes a zero-based offset: page 3 with
        /// size 10 gives start (3 - 1) * 10 = 20. A pageNumber of 0 would give a negative start.
        /// </summary>
        public Task<ProductSearchResult> SearchProductsAsync(string query,
                                                             string sort = null,
                                                             int pageNumber = 1,
                                                             int pageSize = 10,
                                                             Dictionary<string, List<string>> refine = null,
                                                             string storeId = null,
                                                             CancellationToken token = default)
        {
            var start = (pageNumber - 1) * pageSize;

            return _salesforceApi.ProductSearchClient.GetProductSearchAsync(q: query,
                                                                            refine: refine,
                                                                            sort: sort,
                                                                            start: start,
                                                                            count: pageSize,
                                                                            expand: _expandList,
                                                                            storeId: storeId);
        }

        public Task<ProductSearchResult> GetProductsByBrandAsync(string brandName,
                                                                 int pageNumber = 1,
                                                                 int pageSize = 10,
                                                                 string sort = null,
                                                                 string storeId = null,
                                                                 CancellationToken token = default)
        {
            // Brand listing is a search refined on the manufacturer attribute with no query.
            var refine = new Dictionary<string, List<string>>
            {
                { _manufacturerParam, new List<string> { brandName } },
            };

            // Same page-to-offset conversion as SearchProductsAsync: page 1 gives start 0, page 2
            // with size 10 gives 10.
            var start = (pageNumber - 1) * pageSize;

            return _salesforceApi.ProductSearchClient.GetProductSearchAsync(q: null,
                                                                            refine: refine,
                                                                            sort: sort,
                                                                            start: start,
                                                                            count: pageSize,
                                                                            expand: _expandList,
                                                                            storeId: storeId);
        }

        /// <summary>
        /// Lists a category's products through a search refined on the category id. "A-99" is
        /// redirected to "B" first, matching what GetCategoryAsync does with it. categoryId must
        /// not be null.
        /// </summary>
        public Task<ProductSearchResult> GetProductsByCategoryAsync(string categoryId,
                                                                    int pageNumber = 1,
                                                                    int pageSize = 10,
                                                                    string sort = null,
                                                                    string storeId = null,
                                                                    CancellationToken token = default)
        {
            if (categoryId.Equals(_brandsCategoryRedirectId, StringComparison.InvariantCultureIgnoreCase))
            {
                categoryId = _brandsCategoryId;
            }
            var refine = new Dictionary<string, List<string>>
            {
                { _cgIdParam, new List<string> { categoryId } },
            };
            
            // For example, page 2 with size 24 gives start 24.
            var start = (pageNumber - 1) * pageSize;

            // No query text is given, so the category refinement alone selects the products.
            return _salesforceApi.ProductSearchClient.GetProductSearchAsync(refine: refine,
                                                                            sort: sort,
                                                                            start: start,
                                                                            count: pageSize,
                                                                            expand: _expandList,
                                                                            storeId: storeId);
        }

        /// <summary>
        /// Single product fetch with the shared expansions; not cached, so each call reaches the
        /// client.
        /// </summary>
        public Task<Product> GetProductDetailsByIdAsync(string id, string storeId = null, CancellationToken token = default)
        {
            return _salesforceApi.ProductsClient.GetProductByIdAsync(id, storeId, _expandList, token:token);
        }

        public async Task<IPaginationInfo<Review>> GetProductReviewsAsync(string productId,
                                                                     int reviewsPerPage,
                                                                     int page,
                                                                     CancellationToken token = default)
        {
            var reviewResult = await _yotpoApi.ReviewsClient
                .GetReviewsForProductIdAsync(productId, page: page, perPage: reviewsPerPage, token: token)
                .ConfigureAwait(false);
            
            // PageStartIndex is page times reviewsPerPage (page 2 at 10 per page gives 20).
            // PageTotal is how many reviews this page actually returned, and TotalResults is the
            // server's overall count. Response, Reviews and Pagination must all be present, or
            // this throws.
            return new PaginationInfo<Review>
            {
                Items = reviewResult.Response.Reviews,
                PageStartIndex = page * reviewsPerPage,
                PageTotal = reviewResult.Response.Reviews.Count,                
                TotalResults = reviewResult.Response.Pagination.Total
            };
        }

        /// <summary>
        /// Pass-through for a product's review summary; nothing is cached.
        /// </summary>
        public Task<BottomLineResponse> GetProductReviewsBottomlineAsync(string productId,
                                                                     CancellationToken token = default)
        {
            return _yotpoApi.ReviewsClient.GetProductReviewsBottomlineAsync(productId, token);
        }

        /// <summary>
        /// Fills either RecentSearches or Suggestions on the model, never both; the other property
        /// is left unset.
        /// </summary>
        public async Task<SearchSuggestionModel> GetSearchSuggestionsAsync(string searchQuery, CancellationToken token = default)
        {
            var searchSuggestionResults = new SearchSuggestionModel();
            // Queries shorter than three characters skip the server and return the stored recent
            // searches, newest first by DateLastCached. An empty query lands here too, while a
            // null query throws on Length.
            if (searchQuery.Length < 3)
            {
                var suggestions = await _searchSuggestionStore.GetAllAsync().ConfigureAwait(false);
                searchSuggestionResults.RecentSearches = suggestions.OrderByDescending(p => p.DateLastCached).ToList();

                return searchSuggestionResults;
            }

            var suggestionResult = await _salesforceApi.SearchSuggestionsClient
                .GetSearchSuggestion(searchQuery, 5)
                .ConfigureAwait(false);

            // Only reached for queries of three or more characters; the client's result is stored
            // as it is.
            searchSuggestionResults.Suggestions = suggestionResult;

            return searchSuggestionResults;
        }

        /// <summary>
        /// Keeps the recent-search store bounded. Entries are sorted oldest first by
        /// DateLastCached, and when five or more exist the oldest is deleted before the upsert:
        /// with five stored, saving a new one deletes one and inserts one, leaving five. Only one
        /// entry is removed per call.
        /// </summary>
        public async Task SaveSearchSuggestionAsync(SearchSuggestion suggestion)
        {
            var suggestions = await _searchSuggestionStore.GetAllAsync().ConfigureAwait(false);
            suggestions = suggestions.OrderBy(p => p.DateLastCached).ToList();
            if (suggestions.Count >= 5)
            {
                await _searchSuggestionStore.DeleteAsync(suggestions.First().Id);    
            }
            await _searchSuggestionStore.UpsertAsync(suggestion);
        }

        /// <summary>
        /// Fetches a review page only for its Bottomline summary; the reviews themselves are
        /// discarded, and a missing Response throws.
        /// </summary>
        public async Task<Bottomline> GetExpandedProductReviewsBottomlineAsync(string productId,
                                                                               CancellationToken token = default)
        {
            var reviews = await _yotpoApi.ReviewsClient
                .GetReviewsForProductIdAsync(productId, 1, 10, token: token)
                .ConfigureAwait(false);

            return reviews.Response.Bottomline;
        }

        /// <summary>
        /// Fetches one batch of ids in a single call, cached under a key derived from the exact id
        /// list. Requesting the same batch again within ProdutListDetailsExpiration reuses the
        /// earlier response. Returns the response's Data, which GetProductsAsync checks for null.
        /// </summary>
        private async Task<List<Product>> RequestProductsAsync(List<string> items, CancellationToken token = default)
        {
            var products = await GetFromCacheOrRequestAsync(CachingConfiguration.ProductListDetailsCacheKey(items),
                () => _salesforceApi.ProductsClient.GetProductsByIdsAsync(items, _expandList, null, null, null, true, token),
                CachingConfiguration.ProdutListDetailsExpiration);

            return products.Data;
        }

        /// <summary>
        /// Splits the ids into batches of 24 with a ceiling division. 50 ids give 50 / 24 = 2 full
        /// batches plus 1 for the remaining 2, so batches of 24, 24 and 2; 48 ids give exactly 2.
        /// An empty list gives zero batches and an empty result.
        /// </summary>
        public async Task<List<Product>> GetProductsAsync(List<string> items, CancellationToken token = default)
        {
            var cycles = items.Count / 24 + (items.Count % 24 == 0 ? 0 : 1);
            // Batches run in parallel and push into a thread-safe stack; the result is put back in
            // the order the ids were given (a treatment step's first product is its prescription).
            var products = new ConcurrentStack<Product>();

            var tasks = new List<Task>();
            for (var i = 0; i < cycles; i++)
            {
                // Batch i covers positions i*24 to i*24+23. ToList copies the slice so each task
                // owns its own list.
                var productIds = items.Skip(i * 24).Take(24).ToList();
                tasks.Add(Task.Run(async () =>
                {
                    var result = await RequestProductsAsync(productIds);
                    // A batch that returns null or nothing adds no products, so the result can be
                    // shorter than the id list.
                    if (result != null && result.Any())
                    {
                        products.PushRange(result.ToArray());
                    }
                }));
            }
            // If any batch throws, WhenAll rethrows and no partial result is returned.
            await Task.WhenAll(tasks);
            // A product whose Id isn't in items gets IndexOf -1 and sorts first. An id listed
            // twice maps to its first position. IndexOf is a linear scan, so this sort grows
            // quadratically with the id count.
            return products.OrderBy(p => items.IndexOf(p.Id)).ToList();
        }

        /// <summary>
        /// Runs the same search as SearchProductsAsync but asks for one hit from offset 0 with no
        /// expansions, keeping the response small.
        /// </summary>
        public Task<ProductSearchResult> FilterProductsAsync(string query,
                                                             string sort = null,
                                                             Dictionary<string, List<string>> refine = null,
                                                             string storeId = null,
                                                             CancellationToken token = default)
        {
            return _salesforceApi.ProductSearchClient.GetProductSearchAsync(q: query,
                                                                            refine: refine,
                                                                            sort: sort,
                                                                            start: 0,
                                                                            count: 1,
                                                                            expand: null,
                                                                            storeId: storeId);
        }

        /// <summary>
        /// Posts the basket to the orders client; no cache entry is read or cleared.
        /// </summary>
        public Task<Order> CreateOrderAsync(Basket basket, CancellationToken token = default)
        {
            return _salesforceApi.OrdersClient.PostOrderAsync(basket, token);
        }

        /// <summary>
        /// Both overloads collect each line's ProductId in line order and reuse the batched fetch,
        /// so products come back in basket or order line order.
        /// </summary>
        public Task<List<Product>> GetProductsAsync(Basket basket, CancellationToken token = default)
        {
            return GetProductsAsync(basket.ProductItems.Select(x => x.ProductId).ToList(), token);
        }

        public Task<List<Product>> GetProductsAsync(Order order, CancellationToken token = default)
        {
            return GetProductsAsync(order.ProductItems.Select(x => x.ProductId).ToList(), token);
        }
    }
}
