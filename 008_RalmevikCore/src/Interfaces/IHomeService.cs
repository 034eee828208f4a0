namespace Ralmevik.Core.Interfaces
{
    using System.Threading;
    using System.Threading.Tasks;

    using Ralmevik.DTO;
    using Ralmevik.DTO.Responses;

    /// <summary>
    /// Home service.
    /// </summary>
    public interface IHomeService
    {
        /// <summary>
        /// Gets the home page data async.
        /// </summary>
        /// <returns>The home page data async.</returns>
        /// <param name="forceRefresh">If set to <c>true</c> force refresh.</param>
        Task<HomeResponse> GetHomePageDataAsync(
            bool forceRefresh = false,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Gets the default pool profile async.
        /// </summary>
        /// <returns>The default pool profile async.</returns>
        Task<PoolProfile> GetDefaultPoolProfileAsync(
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Determines whether this instance is default pool profile the specified profileId.
        /// </summary>
        /// <returns><c>true</c> if this instance is default pool profile the specified guid; otherwise, <c>false</c>.</returns>
        /// <param name="profileId">Profile identifier.</param>
        Task<bool> IsDefaultPoolProfile(string profileId);

        /// <summary>
        /// Sets the default async.
        /// </summary>
        /// <returns>The default async.</returns>
        /// <param name="id">Identifier.</param>
        Task<bool> SetAsDefaultAsync(string id, bool invalidateHomeCache = true);

        /// <summary>
        /// Invalidates the home cache.
        /// </summary>
        void InvalidateHomeCache();
    }
}
