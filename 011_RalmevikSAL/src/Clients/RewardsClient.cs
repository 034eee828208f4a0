/*
 * Fetches loyalty and rewards data from the Boomi base URL. The profile and history calls read the
 * stored "Session" from secure storage and post the session customer's relate id, the fixed store
 * code and the current UTC time. Deals and rewards are paged GETs. Perks history bypasses
 * RequestDataAsync and issues its own basic-auth Flurl POST so it can read the Link response
 * header. From that header it pulls a continuation token, which the caller passes back as link to
 * get the next page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Galsazo.Common.Mobile.Extensions;
using Flurl.Http;
using Ralmevik.DTO;
using Ralmevik.DTO.Requests;
using Ralmevik.DTO.Responses;
using Ralmevik.SAL.Interfaces;
using Ralmevik.SAL.Models;
using Newtonsoft.Json;

namespace Ralmevik.SAL.Clients
{
    public class RewardsClient : RalmevikClient, IRewardsClient
    {
        /// <summary>
        /// Sent as the Store value in every loyalty profile request body built here.
        /// </summary>
        private const string _perksProfileStore = "APP";

        public RewardsClient(IEnvironmentConfig configuration, ISecureStorageProvider secureStorage,
            IConnectionStatusProvider connectionStatusProvider) : base(configuration.BaseBoomiUrl, configuration,
            secureStorage, connectionStatusProvider)
        {
        }

        public async Task<LoyaltyResponse> GetLoyaltyProfileAsync(CancellationToken token = default)
        {
            // No null checks follow, so a missing session or session customer fails at the
            // property access below, before any request is sent.
            var session = await SecureStorage.RetrieveAsync<Session>("Session").ConfigureAwait(false);

            return await RequestDataAsync<LoyaltyResponse>(EndpointDefinitions.LoyaltyGetPerks, HttpMethod.Post,
                body: new LoyaltyProfileRequest
                {
                    RelateId = session.Customer.CRelateCustomerID,
                    Store = _perksProfileStore,
                    TimeStamp = DateTime.UtcNow
                }, token: token);
        }

        public Task<MemberDealsData> GetMemberDealsAsync(int startIndex = 0, int pageSize = 10,
            CancellationToken token = default)
        {
            // Both page values go out as decimal strings; for example, startIndex 20 and pageSize
            // 10 give page_start_index=20 and page_total=10.
            var queryParams = new Dictionary<string, string>
            {
                { "page_start_index", startIndex.ToString() },
                { "page_total", pageSize.ToString() }
            };

            return RequestDataAsync<MemberDealsData>(EndpointDefinitions.MemberDeals, HttpMethod.Get,
                queryParams: queryParams, token: token);
        }

        public async Task<PerksHistoryResponse> GetPerksHistoryAsync(string link = null)
        {
            var session = await SecureStorage.RetrieveAsync<Session>("Session").ConfigureAwait(false);

            var queryParams = new Dictionary<string, string>();
            // A null or empty link means the first page, so no moreDataToken parameter is sent.
            if (!string.IsNullOrEmpty(link))
            {
                queryParams["moreDataToken"] = link;
            }

            // The request is built by hand rather than through RequestDataAsync, so no
            // cancellation token is passed. The path comes from AssemblePathSegments with no extra
            // segments, and credentials are sent as basic auth from configuration.
            var response = await new Flurl.Url(BaseUri)
                .AppendPathAndQuery(AssemblePathSegments(EndpointDefinitions.LoyaltyGetPerksHistory, new string[0]), queryParams)
                .WithBasicAuth(Configuration.BoomiUser, Configuration.BoomiPassword!)
                .PostJsonAsync(new LoyaltyProfileRequest()
                {
                    RelateId = session.Customer.CRelateCustomerID,
                    Store = _perksProfileStore,
                    TimeStamp = DateTime.UtcNow
                });

            var perksTransactions =
                JsonConvert.DeserializeObject<List<PerkTransaction>>(
                    await response.ResponseMessage.Content.ReadAsStringAsync());
            var perksResponse = new PerksHistoryResponse { PerksTransactions = perksTransactions };

            if (response.ResponseMessage.Headers.TryGetValues("Link", out var linkValues))
            {
                var linkValue = linkValues.FirstOrDefault();
                if (!string.IsNullOrEmpty(linkValue))
                {
                    // Substring(14) strips the 14 characters of "moreDataToken=", so a header
                    // containing moreDataToken=ab12 yields ab12. If several matches occur the loop
                    // keeps the last one. With no Link header or no match, Token is left
                    // unassigned.
                    var regex = new Regex("moreDataToken=([a-z|A-Z|\\d]+)");
                    var matches = regex.Matches(linkValue);
                    foreach (Match m in matches)
                        if (m.Success)
                            perksResponse.Token = m.Value.Substring(14);
                }
            }

            return perksResponse;
        }

        public Task<RewardsResponse> GetRewardsAsync(int startIndex = 0, int pageSize = 10,
            CancellationToken token = default)
        {
            var queryParams = new Dictionary<string, string>
            {
                { "page_start_index", startIndex.ToString() },
                { "page_total", pageSize.ToString() }
            };

            return RequestDataAsync<RewardsResponse>(EndpointDefinitions.Rewards, HttpMethod.Get,
                queryParams: queryParams, token: token);
        }
    }
}
