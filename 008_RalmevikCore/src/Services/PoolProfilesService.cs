/*
 * Wraps the pool profile API with the base class's memory cache. Reads of profiles, the profile
 * list, the launch data and the static lookup lists (surfaces, sanitizers, pool types) use
 * per-item cache keys and expirations, and each returns one property of the response. Create and
 * save put the returned profile under its id key and invalidate the home and list keys so later
 * reads fetch again. Delete also drops the profile's own key and, when the deleted profile is the
 * stored default, clears the default pool profile store.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.DTO;
using Ralmevik.DTO.Constants;
using Ralmevik.DTO.Responses;
using Ralmevik.SAL;
using Microsoft.Extensions.Caching.Memory;

namespace Ralmevik.Core.Services
{
    public class PoolProfilesService : BaseService, IPoolProfilesService
    {
        private readonly IRalmevikApi _ralmevikApi;

        public PoolProfilesService(IRalmevikApi ralmevikApi, IRootStore rootStore, IMemoryCache memoryCache) : base(rootStore, memoryCache)
        {
            _ralmevikApi = ralmevikApi;
        }

        #region Pool Profiles

        public async Task<List<PoolProfile>> GetPoolProfileListAsync(CancellationToken token = default(CancellationToken))
        {
            // Cached under one shared key for the whole list; the list property of the response is
            // returned.
            var result = await GetFromCacheOrRequestAsync(CachingConfiguration.PoolProfileListCacheKey
                , () => _ralmevikApi.PoolProfilesClient.GetPoolProfileListAsync(token), CachingConfiguration.PoolProfileExpiration)
                .ConfigureAwait(false);

            return result.PoolProfiles;
        }

        public async Task<PoolProfile> GetPoolProfileAsync(string poolProfileId, CancellationToken token = default(CancellationToken))
        {

            var result = await GetFromCacheOrRequestAsync(CachingConfiguration.GetPoolProfileCacheKey(poolProfileId),
                () => _ralmevikApi.PoolProfilesClient.GetPoolProfileAsync(poolProfileId, token), CachingConfiguration.PoolProfileExpiration)
                .ConfigureAwait(false);

            return result.PoolProfile;
        }

        public async Task<PoolProfile> SavePoolProfileAsync(PoolProfile poolProfile, CancellationToken token = default(CancellationToken))
        {
            var result = await _ralmevikApi.PoolProfilesClient.SavePoolProfileAsync(poolProfile, token).ConfigureAwait(false);
            // The id comes from the server's result, so a newly assigned id is used as the key.
            InsertCacheEntry(CachingConfiguration.GetPoolProfileCacheKey(result.Id), result, CachingConfiguration.PoolProfileExpiration);

            // Home and list entries can include this profile, so they are removed rather than
            // patched.
            InvalidateCacheEntry(CachingConfiguration.HomeCacheKey);
            InvalidateCacheEntry(CachingConfiguration.PoolProfileListCacheKey);

            return result;
        }

        public async Task DeletePoolProfileAsync(string poolProfileId, CancellationToken token = default(CancellationToken))
        {
            // Cache entries are dropped only after the API call succeeds; if it throws, the caches
            // stay as they were.
            await _ralmevikApi.PoolProfilesClient.DeletePoolProfileAsync(poolProfileId, token).ConfigureAwait(false);
            InvalidateCacheEntry(CachingConfiguration.HomeCacheKey);
            InvalidateCacheEntry(CachingConfiguration.PoolProfileListCacheKey);

            var defaultPoolProfile = await rootStore.DefaultPoolProfileStore.GetById(poolProfileId);
            InvalidateCacheEntry(CachingConfiguration.GetPoolProfileCacheKey(poolProfileId));

            // Ids are compared ignoring case; a null result from the store skips the clear.
            if (defaultPoolProfile != null && poolProfileId.Equals(defaultPoolProfile.Id, System.StringComparison.InvariantCultureIgnoreCase))
            {
                await ClearDefaultPoolProfileAsync();
            }
        }

        public async Task<PoolProfile> CreatePoolProfileAsync(PoolProfile poolProfile, CancellationToken token = default(CancellationToken))
        {
            var result = await _ralmevikApi.PoolProfilesClient.CreatePoolProfileAsync(poolProfile, token).ConfigureAwait(false);
            InsertCacheEntry(CachingConfiguration.GetPoolProfileCacheKey(result.Id), result, CachingConfiguration.PoolProfileExpiration);

            InvalidateCacheEntry(CachingConfiguration.HomeCacheKey);
            InvalidateCacheEntry(CachingConfiguration.PoolProfileListCacheKey);

            return result;
        }

        public async Task<bool> HasMultiplePoolProfilesAsync()
        {
            var profiles = await GetPoolProfileListAsync().ConfigureAwait(false);
            // True only for a non-null list with two or more profiles; e.g. one profile gives
            // false and a null list gives false.
            return profiles != null && profiles.Any() && profiles.Count > 1;
        }

        private async Task ClearDefaultPoolProfileAsync()
        {
            await rootStore.DefaultPoolProfileStore.ClearCacheAsync();
            // Home is invalidated again after the default store is cleared, so it is rebuilt
            // without the old default.
            InvalidateCacheEntry(CachingConfiguration.HomeCacheKey);
        }

        #endregion

        #region Other Pool Endpoints

        public async Task<List<Brand>> GetPoolSurfacesAsync(CancellationToken token = default(CancellationToken))
        {
            // Surfaces, sanitizers and pool types share `StaticPoolProfileDataExpiration`, each
            // with its own key.
            var result = await GetFromCacheOrRequestAsync(CachingConfiguration.PoolSurfacesCacheKey
               , () => _ralmevikApi.PoolProfilesClient.GetSurfacesAsync(token), CachingConfiguration.StaticPoolProfileDataExpiration)
               .ConfigureAwait(false);

            return result.PoolSurfaces;
        }

        public async Task<List<Brand>> GetPoolSanitizersAsync(CancellationToken token = default(CancellationToken))
        {
            var result = await GetFromCacheOrRequestAsync(CachingConfiguration.PoolSanitizersCacheKey
                , () => _ralmevikApi.PoolProfilesClient.GetSanitizersAsync(token), CachingConfiguration.StaticPoolProfileDataExpiration)
                .ConfigureAwait(false);

            return result.PoolSanitizers;
        }

        public async Task<List<PoolType>> GetPoolTypesAsync(CancellationToken token = default(CancellationToken))
        {
            var result = await GetFromCacheOrRequestAsync(CachingConfiguration.PoolTypesCacheKey
                , () => _ralmevikApi.PoolProfilesClient.GetPoolTypesAsync(default(CancellationToken)), CachingConfiguration.StaticPoolProfileDataExpiration)
               .ConfigureAwait(false);

            return result.PoolTypes;
        }

        public async Task<AppLaunch> GetAppLaunchAsync(CancellationToken token = default(CancellationToken))
        {
            // App launch data has its own key and `AppLaunchExpiration`.
            var result = await GetFromCacheOrRequestAsync(CachingConfiguration.AppLaunchCacheKey
                , () => _ralmevikApi.PoolProfilesClient.GetAppLaunchAsync(token), CachingConfiguration.AppLaunchExpiration)
                .ConfigureAwait(false);

            return result.AppLaunch;
        }

        #endregion
    }
}
