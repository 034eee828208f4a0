/*
 * Reads content assets and content slots for the site, and searches slot configurations. Each
 * method builds the path arguments or a request body and hands them, with the endpoint and HTTP
 * method, to RequestDataAsync from SalesforceClient, which returns the typed result. The
 * cancellation token is passed through unchanged. The slot search builds a bool query whose must
 * clauses are one term query per field.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL.Interfaces;
using Ralmevik.SAL.Interfaces.Salesforce;

namespace Ralmevik.SAL.Clients.Salesforce
{
    /// <summary>
    /// Content assets (content/{id}, content/({ids})) from the shop API, and content slots and
    /// their configurations from the data API of the same site.
    /// </summary>
    public class ContentAssertSlotClient : SalesforceClient, IContentAssertSlotClient
    {
        /// <summary>
        /// Field names, operator and select value sent in the slot configuration search body.
        /// </summary>
        private const string SlotId = "slot_id";
        private const string Context = "context";
        private const string ContextId = "context_id";
        private const string IsOperator = "is";
        private const string AllFields = "(**)";

        public ContentAssertSlotClient(IEnvironmentConfig configuration, ISecureStorageProvider secureStorage, IConnectionStatusProvider connectionStatusProvider) : base(configuration, secureStorage, connectionStatusProvider)
        {
        }

        public Task<ContentAssertData> GetContentAsset(string assertID, CancellationToken token = default)
        {
            return RequestDataAsync<ContentAssertData>(EndpointDefinitions.ContentAssets, HttpMethod.Get, new[] { assertID }, token: token);
        }

        public Task<ContentAssertDetailResponse> GetContentMultipleAssetDetail(List<string> assertID, CancellationToken token = default)
        {
            // Ids ["a1","b2"] become the single argument "(a1,b2)"; an empty list gives "()", and
            // a null list throws from string.Join.
            var ids = $"({string.Join(",", assertID)})";
            return RequestDataAsync<ContentAssertDetailResponse>(EndpointDefinitions.ContentAssets, HttpMethod.Get, new[] { ids }, token: token);
        }

        /// <summary>
        /// Searches the slot configurations whose slot, context and context id all match; a null
        /// context id is left out of the query.
        /// </summary>
        public Task<ContentSlotConfigurationSearchResult> GetContenSlotConfigurationSearch(string slotId, string context, string contextId, CancellationToken token = default)
        {
            // All terms go into must, so a configuration matches only when the slot, the context
            // and, if given, the context id all match.
            var terms = new List<ContentSlotConfigurationSearchRequest.TermQuery>
            {
                Term(SlotId, slotId),
                Term(Context, context)
            };
            // A null context id adds no term, so the search covers every context id.
            if (contextId != null)
            {
                terms.Add(Term(ContextId, contextId));
            }

            var body = new ContentSlotConfigurationSearchRequest
            {
                query = new ContentSlotConfigurationSearchRequest.Query
                {
                    bool_query = new ContentSlotConfigurationSearchRequest.BoolQuery { must = terms.ToArray() }
                },
                select = AllFields
            };

            // Sent as a POST with the body and no path arguments.
            return RequestDataAsync<ContentSlotConfigurationSearchResult>(EndpointDefinitions.SlotConfigurationSearch, HttpMethod.Post, body: body, token: token);
        }

        public Task<ContentGlobalSlotsResult> GetContentGlobalSlots(string globalSlots, CancellationToken token = default)
        {
            return RequestDataAsync<ContentGlobalSlotsResult>(EndpointDefinitions.Slots, HttpMethod.Get, new[] { globalSlots }, token: token);
        }

        /// <summary>
        /// Each term matches one field against one value with the is operator.
        /// </summary>
        private static ContentSlotConfigurationSearchRequest.TermQuery Term(string field, string value)
        {
            return new ContentSlotConfigurationSearchRequest.TermQuery
            {
                term_query = new ContentSlotConfigurationSearchRequest.TermQueryDetails
                {
                    fields = new[] { field },
                    Operator = IsOperator,
                    values = new[] { value }
                }
            };
        }
    }
}
