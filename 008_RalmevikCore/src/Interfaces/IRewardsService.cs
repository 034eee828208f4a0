namespace Ralmevik.Core.Interfaces
{
    using System.Threading;
    using System.Threading.Tasks;
    using Ralmevik.Core.Tools.Helpers;
    using Ralmevik.DTO;
    using Ralmevik.DTO.Responses;

    /// <summary>
    /// Rewards service.
    /// </summary>
    public interface IRewardsService
    {
        /// <summary>
        /// Gets all rewards data async.
        /// </summary>
        /// <returns>The all rewards data async.</returns>
        /// <param name="pageNumber">Page number.</param>
        /// <param name="pageSize">Page size.</param>
        Task<IPaginationInfo<Reward>> GetAllRewardsDataAsync(
            int pageNumber = 1,
            int pageSize = 10,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Member deals data async.
        /// </summary>
        /// <returns>The deals data async.</returns>
        Task<IPaginationInfo<MemberDeal>> GetAllMemberDealsDataAsync(
            int pageNumber = 1,
            int pageSize = 10,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Gets the rewards summary async.
        /// </summary>
        /// <returns>The rewards summary async.</returns>
        Task<RewardsResponse> GetRewardsSummaryAsync(
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Gets the loyalty profile async.
        /// </summary>
        /// <returns>The loyalty profile async.</returns>
        Task<LoyaltyResponse> GetLoyaltyProfileAsync(
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Gets the perks history async.
        /// </summary>
        /// <returns>The perks history async.</returns>
        /// <param name="pageNuber">Page nuber.</param>
        /// <param name="link">Link.</param>
        Task<LinkPaginationInfo<PerkTransaction>> GetPerksHistoryAsync(
            int pageNuber,
            string link = null);
    }
}
