/*
 * Exposes the home-page data call over a base client rooted at the configured Boomi URL. Its
 * single method sends a GET to the HomeV4 endpoint and returns the base helper's typed task
 * directly, without awaiting it.
 */
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Ralmevik.DTO.Responses;
using Ralmevik.SAL.Interfaces;

namespace Ralmevik.SAL.Clients
{
    public class HomeClient : RalmevikClient, IHomeClient
    {
        public HomeClient(IEnvironmentConfig configuration, ISecureStorageProvider secureStorage,
            IConnectionStatusProvider connectionStatusProvider) : base(configuration.BaseBoomiUrl, configuration,
            secureStorage, connectionStatusProvider)
        {
        }

        public Task<HomeResponse> GetHomePageDataAsync(CancellationToken token = default)
        {
            return RequestDataAsync<HomeResponse>(EndpointDefinitions.HomeV4, HttpMethod.Get, token: token);
        }
    }
}
