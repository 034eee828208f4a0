/*
 * Fetches rewards, member deals, loyalty profile and perks history from the Ralmevik rewards
 * client and wraps paged results. Only the loyalty profile is cached; the other calls reach the
 * API every time. Perks history pages follow a server token instead of a page offset.
 */
using System.Threading;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.DTO;
using Ralmevik.SAL;
using Microsoft.Extensions.Caching.Memory;

namespace Ralmevik.Core.Services
{
    public class RewardsService : BaseService, IRewardsService
    {
        private readonly IRalmevikApi _ralmevikApi;        

        public RewardsService(IRalmevikApi ralmevikApi, IRootStore rootStore, IMemoryCache memoryCache) : base(rootStore, memoryCache)
        {
            _ralmevikApi = ralmevikApi;
        }

        #region Rewards

        public async Task<IPaginationInfo<MemberDeal>> GetAllMemberDealsDataAsync(int pageNumber = 1, int pageSize = 10, CancellationToken token = default(CancellationToken))
        {
            // Converts the 1-based page to an item offset for the request, e.g. page 2 with size
            // 10 gives 10; the returned `PageStartIndex` is set to the page number itself.
            var startIndex = (pageNumber - 1) * pageSize;
            var memberDealsData = await _ralmevikApi.RewardsClient.GetMemberDealsAsync(startIndex, pageSize, token).ConfigureAwait(false);

            return new PaginationInfo<MemberDeal>
            {
                PageStartIndex = pageNumber,
                PageTotal = pageSize,
                Items = memberDealsData.Available,
                TotalResults = memberDealsData.OffersTotal
            };
        }

        public async Task<IPaginationInfo<Reward>> GetAllRewardsDataAsync(int pageNumber = 1, int pageSize = 10, CancellationToken token = default(CancellationToken))
        {

            // This endpoint takes the page number and size directly, with no offset conversion.
            var rewardsResponse = await _ralmevikApi.RewardsClient.GetRewardsAsync(pageNumber, pageSize, token).ConfigureAwait(false);

            return new PaginationInfo<Reward>
            {
                PageStartIndex = pageNumber,
                PageTotal = pageSize,
                Items = rewardsResponse.Rewards.Rewards,
                TotalResults = rewardsResponse.Rewards.RewardsTotal
            };
        }

        public Task<LoyaltyResponse> GetLoyaltyProfileAsync(CancellationToken token = default(CancellationToken))
        {
            return GetFromCacheOrRequestAsync(CachingConfiguration.LoaltyProfileCacheKey
                , () => _ralmevikApi.RewardsClient.GetLoyaltyProfileAsync(token), CachingConfiguration.LoyaltyProfileExpiration);
        }

        public async Task<LinkPaginationInfo<PerkTransaction>> GetPerksHistoryAsync(int pageNumber, string link = null)
        {
            // A null `link` requests the first page; the token returned becomes `Link` for the
            // next request.
            var perksHistory = await _ralmevikApi.RewardsClient.GetPerksHistoryAsync(link);
            var itemCount = perksHistory.PerksTransactions.Count;
            return new LinkPaginationInfo<PerkTransaction>
            {
                PageStartIndex = pageNumber,
                PageTotal = itemCount,
                Items = perksHistory.PerksTransactions,
                TotalResults = string.IsNullOrEmpty(perksHistory.Token) ? 1 : (pageNumber + 1) * itemCount,
                Link = perksHistory.Token
            };
        }        

        public Task<Ralmevik.DTO.Responses.RewardsResponse> GetRewardsSummaryAsync(CancellationToken token = default)
        {
            // Requests page 1 with one item, enough for the summary fields of the response.
            return _ralmevikApi.RewardsClient.GetRewardsAsync(1, 1, token);
        }

        #endregion
    }
}
