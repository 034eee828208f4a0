/*
 * Posts an order search request to the order search endpoint through the inherited
 * RequestDataAsync and returns the reply as an OrderSearchResult.
 */
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL.Clients;
using Ralmevik.SAL.Interfaces;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Ralmevik.SAL.Salesforce
{
    public class OrderSearchClient : SalesforceClient, IOrderSearchClient
    {
        public OrderSearchClient(IEnvironmentConfig configuration, ISecureStorageProvider secureStorage, IConnectionStatusProvider connectionStatusProvider) : base(configuration, secureStorage, connectionStatusProvider)
        {
        }

        public Task<OrderSearchResult> PostOrderSearchAsync(OrderSearchRequest body, CancellationToken token = default(CancellationToken))
        {
            // No path segments or query parameters are passed, so the call targets the endpoint
            // itself with only the request body.
            return RequestDataAsync<OrderSearchResult>(EndpointDefinitions.OrderSearch, HttpMethod.Post, body: body, token: token);
        }
    }
}
