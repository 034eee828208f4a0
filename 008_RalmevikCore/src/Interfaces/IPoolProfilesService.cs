namespace Ralmevik.Core.Interfaces
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    using Ralmevik.DTO;
    using Ralmevik.DTO.Constants;

    /// <summary>
    /// Pool profiles service.
    /// </summary>
    public interface IPoolProfilesService
    {
        /// <summary>
        /// Gets the pool profile list async.
        /// </summary>
        /// <returns>The pool profile list async.</returns>
        Task<List<PoolProfile>> GetPoolProfileListAsync(
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Gets the pool profile async.
        /// </summary>
        /// <returns>The pool profile async.</returns>
        /// <param name="poolProfileId">Pool profile identifier.</param>
        Task<PoolProfile> GetPoolProfileAsync(
            string poolProfileId,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Determines whether this instance has multiple pool profiles async.
        /// </summary>
        /// <returns><c>true</c>, if has multiple pool profiles async was ond, <c>false</c> otherwise.</returns>
        Task<bool> HasMultiplePoolProfilesAsync();

        /// <summary>
        /// Saves the pool profile async.
        /// </summary>
        /// <returns>The pool profile async.</returns>
        /// <param name="poolProfile">Pool profile.</param>
        Task<PoolProfile> SavePoolProfileAsync(
            PoolProfile poolProfile,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Creates the pool profile async.
        /// </summary>
        /// <returns>The pool profile async.</returns>
        /// <param name="poolProfile">Pool profile.</param>
        Task<PoolProfile> CreatePoolProfileAsync(
            PoolProfile poolProfile,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Deletes the pool profile async.
        /// </summary>
        /// <returns>The pool profile async.</returns>
        /// <param name="id">Identifier.</param>
        Task DeletePoolProfileAsync(
            string id,
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Gets the pool surfaces async.
        /// </summary>
        /// <returns>The pool surfaces async.</returns>
        Task<List<Brand>> GetPoolSurfacesAsync(
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Gets the pool sanitizers async.
        /// </summary>
        /// <returns>The pool sanitizers async.</returns>
        Task<List<Brand>> GetPoolSanitizersAsync(
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Gets the pool types async.
        /// </summary>
        /// <returns>The pool types async.</returns>
        Task<List<PoolType>> GetPoolTypesAsync(
            CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Gets the app launch status.
        /// </summary>
        /// <returns>The app launch status.</returns>
        Task<AppLaunch> GetAppLaunchAsync(
            CancellationToken token = default(CancellationToken));
    }
}
