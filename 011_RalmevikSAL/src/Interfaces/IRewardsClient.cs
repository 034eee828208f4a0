/*
 * Reads rewards, member deals, the loyalty profile and perks history.
 */
namespace Ralmevik.SAL.Interfaces
{
    using System.Threading;
    using System.Threading.Tasks;

    using Ralmevik.DTO;
    using Ralmevik.DTO.Responses;

    public interface IRewardsClient
    {
        /// <summary>
        /// Paging defaults to startIndex 0 and pageSize 10, so a call with no arguments asks for
        /// the first ten items.
        /// </summary>
        Task<RewardsResponse> GetRewardsAsync(int startIndex = 0, int pageSize = 10, CancellationToken token = default(CancellationToken));
        Task<MemberDealsData> GetMemberDealsAsync(int startIndex = 0, int pageSize = 10, CancellationToken token = default(CancellationToken));
        Task<LoyaltyResponse> GetLoyaltyProfileAsync(CancellationToken token = default(CancellationToken));
        /// <summary>
        /// This method has no cancellation token. The link argument defaults to null, which is
        /// likely the first page when no link is given.
        /// </summary>
        Task<PerksHistoryResponse> GetPerksHistoryAsync(string link = default);
    }
}
