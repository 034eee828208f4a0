/*
 * Asks the Salesforce gift-certificate endpoint for a certificate's balance. It builds a
 * session-authorized request through the inherited ToFlurlRequest, adds the endpoint's path
 * segments, the client id, and the code, pin and operation headers. It then posts a JSON body and
 * reads the reply as a ClutchGiftCertificate.
 */
using Flurl;
using Flurl.Http;
using Ralmevik.DTO.Salesforce;
using static Ralmevik.SAL.EndpointDefinitions;
using Ralmevik.SAL.Interfaces.Salesforce;
using System.Threading;
using System.Threading.Tasks;
using IConnectionStatusProvider = Ralmevik.SAL.Interfaces.IConnectionStatusProvider;

namespace Ralmevik.SAL.Clients.Salesforce
{
    public class GiftCertificateClient : SalesforceClient, IGiftCertificateClient
    {
        /// <summary>
        /// The operation header always carries this value, so this client only issues the balance
        /// lookup.
        /// </summary>
        const string getBalanceOperation = "getBalance";
        const string gcidHeader = "gcid";
        const string gcpinHeader = "gcpin";
        const string operationHeader = "operation";

        public GiftCertificateClient(IEnvironmentConfig configuration, ISecureStorageProvider secureStorage, IConnectionStatusProvider connectionStatusProvider) : base(configuration, secureStorage, connectionStatusProvider)
        {
        }

        /// <summary>
        /// The code and pin travel only in headers. The JSON body carries
        /// Configuration.GiftCertificateBody, not gcCode. The token is given to the POST but not to
        /// reading the reply.
        /// </summary>
        public async Task<ClutchGiftCertificate> PostAsync(string gcCode, string gcPin, CancellationToken token = default)
        {
            var flurlRequest = await ToFlurlRequest(new Url(BaseUri), EndpointDefinitions.GiftCertificate);
            // Flurl's request extensions change the request's URL in place, so the return values
            // can be ignored. The path ends up as BaseUri/BaseUrl/APIVersion/Resource, the same
            // order AssemblePathSegments uses.
            flurlRequest.AppendPathSegment(EndpointDefinitions.GiftCertificate.BaseUrl);
            flurlRequest.AppendPathSegment(EndpointDefinitions.GiftCertificate.APIVersion);
            flurlRequest.AppendPathSegment(EndpointDefinitions.GiftCertificate.Resource);

            // NullValueHandling.Remove drops client_id from the query when the configured id is
            // null.
            flurlRequest = flurlRequest
                .SetQueryParam(ClientIdPair.Key, ClientIdPair.Value, nullValueHandling: NullValueHandling.Remove)
                .WithHeader(gcidHeader, gcCode)
                .WithHeader(gcpinHeader, gcPin)
                .WithHeader(operationHeader, getBalanceOperation);

            var request = new GiftCertificateRequest
            {
                GiftCertificateCode = Configuration.GiftCertificateBody
            };

            var response = await flurlRequest.PostJsonAsync(request, token);

            return await response.GetJsonAsync<ClutchGiftCertificate>();
        }
    }
}
