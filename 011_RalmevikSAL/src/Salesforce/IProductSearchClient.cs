/*
 * Declares product search calls. The first method returns the main results, and the others target
 * availability, images, prices, represented products and variations. All share the same query,
 * refinement, sort and paging parameters. None of the methods take a CancellationToken, so these
 * calls cannot be cancelled by the caller.
 */
namespace Ralmevik.SAL.Salesforce
{
    using System.Collections.Generic;
    using System.Threading.Tasks;

    using Ralmevik.DTO.Salesforce;

    public interface IProductSearchClient
    {
        /// <summary>
        /// This is the only search method that takes expand and storeId, and it shares currency
        /// with the prices method alone. Refine maps each refinement name to a list of allowed
        /// values. Start and count default to 0 and 10, so asking for the second page of ten means
        /// start 10 and count 10.
        /// </summary>
        Task<ProductSearchResult> GetProductSearchAsync(string q = default(string), Dictionary<string,List<string>> refine = default(Dictionary<string, List<string>>), string sort = default(string), int start = 0, int count = 10, List<string> expand = default(List<string>), string currency = default(string), string locale = default(string), string storeId = default(string));

        Task<ProductSearchResult> GetProductSearchAvailabilityAsync(string q = default(string), Dictionary<string,List<string>> refine = default(Dictionary<string, List<string>>), string sort = default(string), int start = 0, int count = 10, string locale = default(string));

        Task<ProductSearchResult> GetProductSearchImagesAsync(string q = default(string), Dictionary<string,List<string>> refine = default(Dictionary<string, List<string>>), string sort = default(string), int start = 0, int count = 10, string locale = default(string));

        /// <summary>
        /// Currency here applies to the prices returned. The other search methods, apart from the
        /// first, take no currency.
        /// </summary>
        Task<ProductSearchResult> GetProductSearchPricesAsync(string q = default(string), Dictionary<string,List<string>> refine = default(Dictionary<string, List<string>>), string sort = default(string), int start = 0, int count = 10, string currency = default(string), string locale = default(string));

        Task<ProductSearchResult> GetProductSearchRepresentedProductsAsync(string q = default(string), Dictionary<string,List<string>> refine = default(Dictionary<string, List<string>>), string sort = default(string), int start = 0, int count = 10, string locale = default(string));

        Task<ProductSearchResult> GetProductSearchVariationsAsync(string q = default(string), Dictionary<string,List<string>> refine = default(Dictionary<string, List<string>>), string sort = default(string), int start = 0, int count = 10, string locale = default(string));        
    }
}
