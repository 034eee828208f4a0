/*
 * Covers pool profiles: the app launch payload, reading one profile or the list, creating, saving
 * and deleting a profile, and the lookup lists of sanitizers, surfaces and pool types. Reads
 * return response wrappers, while create and save return the PoolProfile itself.
 */
namespace Ralmevik.SAL.Interfaces
{
    using System.Threading;
    using System.Threading.Tasks;

    using Ralmevik.DTO;
    using Ralmevik.DTO.Responses;

    public interface IPoolProfilesClient
    {
        Task<AppLaunchResponse> GetAppLaunchAsync(CancellationToken token = default(CancellationToken));

        Task<PoolProfileResponse> GetPoolProfileAsync(string poolProfileId, CancellationToken token = default(CancellationToken));

        Task<PoolProfileListResponse> GetPoolProfileListAsync(CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Create and save both take a full PoolProfile. Only the method chosen tells a new profile
        /// apart from an existing one.
        /// </summary>
        Task<PoolProfile> CreatePoolProfileAsync(PoolProfile poolProfile, CancellationToken token = default(CancellationToken));

        Task<PoolProfile> SavePoolProfileAsync(PoolProfile poolProfile, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Delete takes just the profile id and returns no value.
        /// </summary>
        Task DeletePoolProfileAsync(string poolProfileId, CancellationToken token = default(CancellationToken));

        Task<PoolSanitizersResponse> GetSanitizersAsync(CancellationToken token = default(CancellationToken));
        
        Task<PoolSurfacesResponse> GetSurfacesAsync(CancellationToken token = default(CancellationToken));
        
        Task<PoolTypesResponse> GetPoolTypesAsync(CancellationToken token = default(CancellationToken));
    }
}
