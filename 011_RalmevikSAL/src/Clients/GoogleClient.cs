/*
 * Adapts the shared base client to a maps service whose base URL comes from configuration. Each
 * request path becomes the endpoint resource, then any extra segments, then a trailing "json"
 * segment. The API key goes out as a "key" query parameter rather than a header. The base class
 * calls these overrides while it builds a request, and the protected constructor means only
 * subclasses create instances.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Flurl;
using Flurl.Http;
using Ralmevik.SAL.Interfaces;

namespace Ralmevik.SAL.Clients
{
    public class GoogleClient : BaseClient
    {
        protected readonly KeyValuePair<string, string> GoogleKeyPair;
        private const string JsonSegment = "json";

        protected GoogleClient(IEnvironmentConfig configuration, ISecureStorageProvider secureStorage,
            IConnectionStatusProvider connectionStatusProvider) : base(configuration.BaseGoogleMapsUrl,
            configuration, secureStorage, connectionStatusProvider)
        {
            // Built once from configuration; SetDefaultParameters copies it into every query.
            GoogleKeyPair = new KeyValuePair<string, string>("key", configuration.GoogeMapsApiKey);
        }

        protected override IEnumerable<string> AssemblePathSegments(
            EndpointDefinitions.EndpointDefinition endpoint, IEnumerable<string> pathSegments)
        {
            // Resource comes first and "json" last, so resource R with segments a and b yields
            // R/a/b/json, while null or empty segments give R/json.
            var newSegments = new List<string> { endpoint.Resource };

            if (pathSegments != null && pathSegments.Any())
            {
                newSegments.AddRange(pathSegments);
            }

            newSegments.Add(JsonSegment);

            return newSegments;
        }

        protected override Task<IFlurlRequest> SetAuthAndApiHeader(Url url,
            EndpointDefinitions.EndpointDefinition endpoint)
        {
            // No auth or API headers are added, because the key travels in the query instead.
            return Task.FromResult(new FlurlRequest(url) as IFlurlRequest);
        }

        protected override Dictionary<string, string> SetDefaultParameters(Dictionary<string, string> queryParams)
        {
            if (queryParams == null)
            {
                queryParams = new Dictionary<string, string>();
            }

            // Indexer assignment overwrites any caller-supplied "key" entry instead of throwing on
            // a duplicate, as Add would.
            queryParams[GoogleKeyPair.Key] = GoogleKeyPair.Value;

            return queryParams;
        }
    }
}
