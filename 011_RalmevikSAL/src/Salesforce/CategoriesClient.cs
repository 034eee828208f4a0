using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL.Clients;
using Ralmevik.SAL.Interfaces;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;


namespace Ralmevik.SAL.Salesforce
{
    /// <summary>
    /// A client for accessing and getting categories
    /// </summary>
    public class CategoriesClient : SalesforceClient, ICategoriesClient
    {
        private const string Levels = "levels";
        private const string Locale = "locale";
        private const string RootSegment = "root";

        /// <summary>
        /// Constructor for the category client
        /// </summary>
        /// <param name="configuration"></param>
        /// <param name="secureStorage"></param>
        /// <param name="connectionStatusProvider"></param>
        public CategoriesClient(IEnvironmentConfig configuration, ISecureStorageProvider secureStorage, IConnectionStatusProvider connectionStatusProvider) : base(configuration, secureStorage, connectionStatusProvider)
        {
        }

        /// <summary>
        /// The top level categories are pulled by default if no categoryId is supplied.  The number of levels defaults to 1, but maximum of 3.</br>
        /// levels : The levels to merge into returned categories tree.</br>
        /// locale : ID of the locale. If not specified, only default locale is returned.</br>
        /// member_roles: A comma separated list of customer member roles this category is assigned to.  (This feature is currently not supported).</br>
        /// Found <a href="https://developer.salesforce.com/docs/commerce/salesforce-commerce/references/pwa-kit-managed-runtime/shopper-search">documentation here</a>
        /// </summary>
        /// <param name="levels">Defaults to 1, maximum of 3</param>
        /// <param name="locale">The default should be en-US</param>
        /// <param name="token">For cancelling the request</param>
        /// <returns>Task of type CategoriesResult</returns>
        public Task<CategoriesResult> GetCategories(int? levels = null, string locale = null, CancellationToken token = default(CancellationToken))
        {
            // The locale entry is always present, even when null; how a null query value is sent
            // depends on RequestDataAsync.
            var queries = new Dictionary<string, string> { { Locale, locale } };

            // Levels is only added when given, so the server applies its own default depth
            // otherwise.
            if (levels != null)
            {
                // No range check is made here; a value outside what the server accepts is passed
                // through as is.
                queries.Add(Levels, levels.ToString());
            }

            // The fixed root segment asks for the top of the tree rather than a named category.
            return RequestDataAsync<CategoriesResult>(EndpointDefinitions.Categories, HttpMethod.Get, segments: new[] { RootSegment }, queryParams: queries, token: token);
        }

        /// <summary>
        /// Returns a category by id including its children
        /// </summary>
        /// <param name="categoryId"></param>
        /// <param name="levels">Defaults to 1</param>
        /// <param name="locale"></param>
        /// <param name="token"></param>
        /// <returns>Task of type Category</returns>
        public Task<Category> GetCategoriesByIdAsync(string categoryId, int? levels = null, string locale = null, CancellationToken token = default(CancellationToken))
        {
            // As in GetCategories, locale is always added and may be null.
            var queries = new Dictionary<string, string> { { Locale, locale } };

            if (levels != null)
            {
                queries.Add(Levels, levels.ToString());
            }

            // The category id becomes a path segment, so a null or empty id changes which resource
            // is requested.
            return RequestDataAsync<Category>(EndpointDefinitions.Categories, HttpMethod.Get, segments: new[] { categoryId }, queryParams: queries, token: token);
        }

        /// <summary>
        /// Returns a category by one or more ids including its children
        /// category_id: ID of the category; specify this parameter multiple times to get a subset of the category tree.<br></br>
        /// levels: The levels to merge into returned categories tree.<br></br>
        /// locale: ID of the locale. If not specified, only the default locale is returned.<br></br>
        /// member_roles: A comma separated list of customer member roles this category is assigned to.  (This feature is currently not supported)</br>
        /// Found <a href="https://developer.salesforce.com/docs/commerce/salesforce-commerce/references/pwa-kit-managed-runtime/shopper-search">documentation here</a>
        /// </summary>
        /// <param name="categoriesIds"></param>
        /// <param name="levels"></param>
        /// <param name="locale"></param>
        /// <param name="token"></param>
        /// <returns>Task of type CategoryResult</returns>
        public Task<CategoryResult> GetCategoriesByIdsAsync(List<string> categoriesIds, int? levels = null, string locale = null, CancellationToken token = default(CancellationToken))
        {
            var queries = new Dictionary<string, string> { { Locale, locale } };

            if (levels != null)
            {
                queries.Add(Levels, levels.ToString());
            }

            // Ids are joined with commas, for example "a", "b" gives "a,b"; a null list throws
            // here, and an empty list yields an empty string.
            var idsString = string.Join(",", categoriesIds);

            // The ids are wrapped in parentheses as one path segment, for example "(a,b)", which
            // is how several categories are asked for in a single call.
            return RequestDataAsync<CategoryResult>(EndpointDefinitions.Categories, HttpMethod.Get, segments: new[] { $"({idsString})" }, queryParams: queries, token: token);
        }
    }
}
