namespace Ralmevik.SAL.Salesforce
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    using Ralmevik.DTO.Salesforce;

    /// <summary>
    /// Product detail lookups. Batch lookups silently skip unknown ids.
    /// </summary>
    public interface IProductsClient
    {
        /// <summary>
        /// Get Product
        /// </summary>
        /// <remarks>
        /// Returns the details for the given product. Partial representations are supported.
        /// </remarks>
        /// <param name="id"></param>
        /// <param name="storeId">The store identifier.</param>
        /// <param name="expand">Which entities of the resource should be expanded in the response; allowed values are &#39;availability&#39;, &#39;bundled_products&#39;, &#39;links&#39;, &#39;prices&#39;, &#39;images&#39;, &#39;options&#39;, &#39;page_meta_tags&#39;, &#39;represented_products&#39;, &#39;set_product&#39;, &#39;variations&#39;</param>
        /// <param name="inventoryIds">IDs of the inventory lists containing availability information, prevalent if expand option &#39;availability&#39; is used</param>
        /// <param name="currency">Price currency, prevalent if expand option &#39;prices&#39; is used</param>
        /// <param name="locale">The display language for texts if applicable.Typically passed to the server using an HTTP header. When passed explicitly via this parameter the parameter takes precedence over the passed HTTP header.</param>
        /// <param name="allImages">If specified server will respond with all available images for the product instead of the ones of the product master</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Product"/>.</returns>
        Task<Product> GetProductByIdAsync(string id, string storeId = default(string), List<string> expand = default(List<string>), List<string> inventoryIds = default(List<string>), string currency = default(string), string locale = default(string), bool? allImages = default(bool?), CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Get Products By Ids
        /// </summary>
        /// <remarks>
        /// This method returns a product list object containing all the products specified by the given IDs. IDs that do not refer to any product are ignored.
        /// </remarks>
        /// <param name="expand">Which entities of the resource should be expanded in the response; allowed values are 'availability', 'prices', 'images' and 'variations'</param>
        /// <param name="ids"></param>
        /// <param name="inventoryIds">IDs of the inventory lists containing availability information, prevalent if expand option 'availability' is used</param>
        /// <param name="currency">Price currency, prevalent if expand option 'prices' is used</param>
        /// <param name="locale">The display language for texts if applicable. Typically passed to the server using an HTTP header. When passed explicitly via this parameter the parameter takes precedence over the passed HTTP header.</param>
        /// <param name="allImages">If specified server will respond with all available images for the product instead of the ones of the product master</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="ProductResult"/>.</returns>
        Task<ProductResult> GetProductsByIdsAsync(List<string> ids, List<string> expand = default(List<string>), List<string> inventoryIds = default(List<string>), string currency = default(string), string locale = default(string), bool? allImages = default(bool?), CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Get Product Availability
        /// </summary>
        /// <remarks>
        /// Returns the inventory information for the given product.
        /// </remarks>
        /// <param name="id"></param>
        /// <param name="inventoryIds">IDs of the inventory lists containing availability information</param>
        /// <param name="locale">The display language for texts if applicable. Typically passed to the server using an HTTP header. When passed explicitly via this parameter the parameter takes precedence over the passed HTTP header.</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Product"/>.</returns>
        Task<Product> GetProductAvailabilityAsync(string id, List<string> inventoryIds = default(List<string>), string locale = default(string), CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Get Product Images
        /// </summary>
        /// <remarks>
        /// Returns the image information for the given product. This information can be either for the product master or for a chosen color variation of the product.
        /// </remarks>
        /// <param name="id"></param>
        /// <param name="viewType">One or multiple view types to query</param>
        /// <param name="allImages">If specified server will respond with all available images for the product instead of the ones of the product master</param>
        /// <param name="variationAttribute">Query the image data of a product variation based on a single variation attribute</param>
        /// <param name="locale">The display language for texts if applicable. Typically passed to the server using an HTTP header. When passed explicitly via this parameter the parameter takes precedence over the passed HTTP header.</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Product"/>.</returns>
        Task<Product> GetProductImagesAsync(string id, List<string> viewType = default(List<string>), bool? allImages = default(bool?), string variationAttribute = default(string), string locale = default(string), CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Get Product Prices
        /// </summary>
        /// <remarks>
        /// Returns the price information for the given product including tier prices.
        /// </remarks>
        /// <param name="id"></param>
        /// <param name="locale">The display language for texts if applicable. Typically passed to the server using an HTTP header. When passed explicitly via this parameter the parameter takes precedence over the passed HTTP header.</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Product"/>.</returns>
        Task<Product> GetProductPricesAsync(string id, string locale = default(string), CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Get Product Promotions
        /// </summary>
        /// <remarks>
        /// Returns the promotions for the given product.
        /// </remarks>
        /// <param name="id"></param>
        /// <param name="currency">Price currency, prevalent for sale and list price</param>
        /// <param name="locale">The display language for texts if applicable. Typically passed to the server using an HTTP header. When passed explicitly via this parameter the parameter takes precedence over the passed HTTP header.</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Product"/>.</returns>
        Task<Product> GetProductPromotionsAsync(string id, string currency = default(string), string locale = default(string), CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Get Product Shipping Methods
        /// </summary>
        /// <remarks>
        /// Returns the shipping method information for the given product.
        /// </remarks>
        /// <param name="id"></param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="ShippingMethodResult"/>.</returns>
        Task<ShippingMethodResult> GetProductShippingMethodsAsync(string id, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Get Product Variations
        /// </summary>
        /// <remarks>
        /// Returns the details for the given product variation model including the description. Partial representations are supported.
        /// </remarks>
        /// <param name="id"></param>
        /// <param name="locale">The display language for texts if applicable. Typically passed to the server using an HTTP header. When passed explicitly via this parameter the parameter takes precedence over the passed HTTP header.</param>
        /// <param name="token">Cancellation token to cancel operation</param>
        /// <returns>Task with result of type <see cref="Product"/>.</returns>
        Task<Product> GetProductVariationsAsync(string id, string locale = default(string), CancellationToken token = default(CancellationToken));
    }
}
