namespace Ralmevik.Core.Interfaces
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using Ralmevik.Core.Models;
    using Ralmevik.Core.Tools.Helpers;
    using Ralmevik.DTO.Salesforce;
    using Ralmevik.DTO.Yotpo;
    using Product = Ralmevik.DTO.Salesforce.Product;

    /// <summary>
    /// Shop service.
    /// </summary>
    public interface IShopService
    {
        /// <summary>
        /// Gets the products by brand async.
        /// </summary>
        /// <returns>The products by brand async.</returns>
        /// <param name="brandName">Brand name.</param>
        /// <param name="pageNumber">Page number.</param>
        /// <param name="pageSize">Page size.</param>
        /// <param name="sort">Sort.</param>
        /// <param name="storeId">Store identifier.</param>
        Task<ProductSearchResult> GetProductsByBrandAsync(
            string brandName,
            int pageNumber = 1,
            int pageSize = 10,
            string sort = null,
            string storeId = null,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Gets the products async.
        /// </summary>
        /// <returns>The products async.</returns>
        /// <param name="query">Search query.</param>
        /// <param name="pageNumber">Page number.</param>
        /// <param name="pageSize">Page size.</param>
        /// <param name="sort">Sort.</param>
        /// <param name="refine">Refine.</param>
        /// <param name="storeId">Store identifier.</param>
        Task<ProductSearchResult> SearchProductsAsync(
            string query,
            string sort = null,
            int pageNumber = 1,
            int pageSize = 10,
            Dictionary<string, List<string>> refine=null,
            string storeId = null,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Gets the products by category async.
        /// </summary>
        /// <returns>The products by category async.</returns>
        /// <param name="categoryId">Category identifier.</param>
        /// <param name="pageNumber">Page number.</param>
        /// <param name="pageSize">Page size.</param>
        /// <param name="sort">Sort.</param>
        /// <param name="storeId">Store identifier.</param>
        Task<ProductSearchResult> GetProductsByCategoryAsync(
            string categoryId,
            int pageNumber = 1,
            int pageSize = 10,
            string sort = null,
            string storeId = null,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Filters the products async.
        /// </summary>
        /// <returns>The products async.</returns>
        /// <param name="query">Search query.</param>
        /// <param name="sort">Sort.</param>
        /// <param name="refine">Refine.</param>
        /// <param name="storeId">Store identifier.</param>
        Task<ProductSearchResult> FilterProductsAsync(
            string query,
            string sort = null,
            Dictionary<string,List<string>> refine = null,
            string storeId = null,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Gets the shop categories async.
        /// </summary>
        /// <returns>The shop categories async.</returns>
        Task<List<Category>> GetShopCategoriesAsync(
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Gets the category async.
        /// </summary>
        /// <returns>The category async.</returns>
        /// <param name="categoryId">Category identifier.</param>
        Task<Category> GetCategoryAsync(
            string categoryId,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Gets the product details async.
        /// </summary>
        /// <returns>The product details async.</returns>
        /// <param name="id">Identifier.</param>
        /// <param name="storeId">Store identifier.</param>
        Task<Product> GetProductDetailsByIdAsync(
            string id,
            string storeId = null,
            CancellationToken token = default(CancellationToken));


        /// <summary>
        /// Gets the products async.
        /// </summary>
        /// <returns>The products async.</returns>
        /// <param name="token">Token.</param>
        Task<List<Product>> GetProductsAsync(
            List<string> items,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Gets the product reviews async.
        /// </summary>
        /// <returns>The product reviews async.</returns>
        /// <param name="productId">Product identifier.</param>
        /// <param name="reviewsPerPage">Reviews per page.</param>
        /// <param name="page">Page.</param>
        /// <param name="token">Token.</param>
        Task<IPaginationInfo<Review>> GetProductReviewsAsync(
            string productId,
            int reviewsPerPage,
            int page,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Gets the expanded product reviews bottomline async.
        /// </summary>
        /// <returns>The expanded product reviews bottomline async.</returns>
        /// <param name="productId">Product identifier.</param>
        /// <param name="token">Token.</param>
        Task<Bottomline> GetExpandedProductReviewsBottomlineAsync(
            string productId,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Gets the product reviews bottomline async.
        /// </summary>
        /// <returns>The product reviews bottomline async.</returns>
        /// <param name="productId">Product identifier.</param>
        /// <param name="token">Token.</param>
        Task<BottomLineResponse> GetProductReviewsBottomlineAsync(
            string productId,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Gets the search suggestions async.
        /// </summary>
        /// <returns>The search suggestions async.</returns>
        /// <param name="token">Token.</param>
        Task<SearchSuggestionModel> GetSearchSuggestionsAsync(
            string query,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Saves the search suggestion async.
        /// </summary>
        /// <returns>The search suggestion async.</returns>
        /// <param name="suggestion">Suggestion.</param>
        Task SaveSearchSuggestionAsync(SearchSuggestion suggestion);

        /// <summary>
        /// Gets the products async.
        /// </summary>
        /// <returns>The products async.</returns>
        /// <param name="basket">Basket.</param>
        /// <param name="token">Token.</param>
        Task<List<Product>> GetProductsAsync(Basket basket,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Gets the products async.
        /// </summary>
        /// <returns>The products async.</returns>
        /// <param name="order">Order.</param>
        /// <param name="token">Token.</param>
        Task<List<Product>> GetProductsAsync(Order order,
            CancellationToken token = default(CancellationToken));
    }
}
