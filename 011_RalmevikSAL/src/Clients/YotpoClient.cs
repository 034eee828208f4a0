/*
 * Base for Yotpo widget calls. It points BaseClient at configuration.BaseYotpoUrl and lays out
 * paths as API version, the fixed widget segment, the configured Yotpo app key, then the resource.
 * It builds plain requests with no auth headers and no added query parameters.
 */
using Flurl;
using Flurl.Http;
using static Ralmevik.SAL.EndpointDefinitions;
using Ralmevik.SAL.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IConnectionStatusProvider = Ralmevik.SAL.Interfaces.IConnectionStatusProvider;

namespace Ralmevik.SAL.Clients
{
    public class YotpoClient : BaseClient
    {
        protected const string WidgetSegment = "widget";

        /// <summary>
        /// The constructor is protected, so although the class is not abstract it can only be
        /// created through a subclass.
        /// </summary>
        protected YotpoClient(IEnvironmentConfig configuration, ISecureStorageProvider secureStorage, IConnectionStatusProvider connectionStatusProvider) : base(configuration.BaseYotpoUrl, configuration, secureStorage, connectionStatusProvider)
        {
        }

        /// <summary>
        /// For APIVersion v, Resource r and segments ["7"], the path is [v, "widget", YotpoAppKey,
        /// r, "7"]. With null or empty segments, the extra segments are simply left off.
        /// </summary>
        protected override IEnumerable<string> AssemblePathSegments(EndpointDefinition endpoint, IEnumerable<string> pathSegments)
        {
            var pathParams = new List<string> { endpoint.APIVersion, WidgetSegment, Configuration.YotpoAppKey, endpoint.Resource };

            if (pathSegments != null && pathSegments.Any())
            {
                pathParams.AddRange(pathSegments);
            }

            return pathParams;
        }

        protected override Task<IFlurlRequest> SetAuthAndApiHeader(Url url, EndpointDefinition endpoint)
        {
            // No session lookup or header is added, unlike SalesforceClient; the request holds
            // only the URL.
            return Task.FromResult((IFlurlRequest)new FlurlRequest(url));
        }

        /// <summary>
        /// Returns the argument unchanged, null included, so no default parameters are added.
        /// </summary>
        protected override Dictionary<string, string> SetDefaultParameters(Dictionary<string, string> queryParams) => queryParams;
    }
}
