/*
 * Describes a product search to open: a title to display, a query and the kind of search. Each
 * factory fills these in differently. A category search uses the category name as the title and
 * its Id as the query. Text and brand searches use the same string for both. A filter search sets
 * only the title, so Query stays null.
 */
using Ralmevik.Core.Tools.Enums;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.Routing.Parameters
{
    public class ProductSearchParamter
    {
        public string? Title { get; set; }
        public string? Query { get; set; }
        public SearchSuggestionEnum SearchType { get; set; }

        /// <summary>The category searched (its Id), or null for the other searches.</summary>
        public string? CategoryId => SearchType == SearchSuggestionEnum.Category ? Query : null;

        public static ProductSearchParamter CategorySearch(Category category) =>
            new ProductSearchParamter { Title = category.Name, Query = category.Id, SearchType = SearchSuggestionEnum.Category };

        public static ProductSearchParamter QuerySearch(string query) =>
            new ProductSearchParamter { Title = query, Query = query, SearchType = SearchSuggestionEnum.Text };

        public static ProductSearchParamter BrandSearch(string brand) =>
            new ProductSearchParamter { Title = brand, Query = brand, SearchType = SearchSuggestionEnum.Brand };

        /// <summary>
        /// Query is never set here, so CategoryId and Query both read null for a filter search.
        /// </summary>
        public static ProductSearchParamter FilterSearch(string Title) =>
            new ProductSearchParamter { Title = Title, SearchType = SearchSuggestionEnum.Filter };
    }
}
