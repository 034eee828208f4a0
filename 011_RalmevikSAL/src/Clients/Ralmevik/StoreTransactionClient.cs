/*
 * Asks the Boomi integration endpoint for store-owned transactions that match a relate ID. The ID
 * is posted as the request body and the JSON reply is read into StoreTransactionsResponses.
 */
using System;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Flurl;
using Flurl.Http;
using Ralmevik.DTO;
using Ralmevik.DTO.Responses;
using Ralmevik.SAL.Interfaces;
using Ralmevik.SAL.Interfaces.Salesforce;

namespace Ralmevik.SAL.Clients.Ralmevik
{
    public class StoreTransactionClient : RalmevikClient, IStoreTransactionClient
    {
        /// <summary>
        /// Bases the client on configuration.BaseBoomiUrl and stores the configuration in the
        /// static LesAuthExtensions.Configuration. Every instance shares that static, so the most
        /// recently built client sets it.
        /// </summary>
        public StoreTransactionClient(IEnvironmentConfig configuration, ISecureStorageProvider secureStorage, IConnectionStatusProvider connectionStatusProvider) :
            base(configuration.BaseBoomiUrl, configuration, secureStorage, connectionStatusProvider) => LesAuthExtensions.Configuration = configuration;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<StoreTransactionsResponses> GetStoreTransactionsAsync(string relateId,
            CancellationToken token = default)
        {
            // SetLesAsAuth receives the relative query path, and its out parameter url is the
            // value sent below.
            var request = new Url("store-owned-transaction/query").SetLesAsAuth(out var url);
            // relateId goes out as a raw text body with no JSON wrapping. The call is limited to
            // DefaultTimeout, and Flurl throws on a non-success status or a reply it cannot
            // deserialize.
            var response = await url.WithTimeout(DefaultTimeout).PostAsync(new StringContent(relateId))
                .ReceiveJson<StoreTransactionsResponses>();
            return response;
        }
    }
}
