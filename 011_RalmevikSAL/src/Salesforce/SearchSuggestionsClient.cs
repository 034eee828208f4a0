/*
 * Asks the SearchSuggestion endpoint for suggestions that match a search phrase, using one GET
 * request whose query carries the phrase, the result count and the optional currency and locale.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL.Clients;
using Ralmevik.SAL.Exceptions;
using Ralmevik.SAL.Interfaces;

namespace Ralmevik.SAL.Salesforce
{
    public class SearchSuggestionsClient : SalesforceClient, ISearchSuggestionsClient
    {
        #region Query Parameter Constants

        // Product(s) Query Parameters
        private const string Query = "q";
        private const string Count = "count";
        private const string Currency = "currency";
        private const string Locale = "locale";

        #endregion

        public SearchSuggestionsClient(IEnvironmentConfig configuration, ISecureStorageProvider secureStorage, 
            IConnectionStatusProvider connectionStatusProvider) : base(configuration, secureStorage, connectionStatusProvider)
        {
            // Empty
        }

        public Task<SuggestionResult> GetSearchSuggestion (string q, int count = 10, string? currency = null, 
            string? locale = null, CancellationToken token = default)
        {
            // All four keys are always present, currency and locale even when null; count is sent
            // as a decimal string and defaults to 10.
            var query = new Dictionary<string, string>
            {
                {Query, q}, 
                {Currency, currency}, 
                {Locale, locale},
                {Count, count.ToString()}
            };

            // No path segments are used; everything travels in the query.
            return RequestDataAsync<SuggestionResult> (EndpointDefinitions.SearchSuggestion, HttpMethod.Get,  queryParams: query,
                token: token);
        }
    }
}
