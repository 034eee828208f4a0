/*
 * Loads home page data through the base cache under one key and tracks which pool profile is the
 * default. The default profile id lives in the root store's DefaultPoolProfileStore.
 * SetAsDefaultAsync writes that id, IsDefaultPoolProfile reads it, and GetDefaultPoolProfileAsync
 * matches it against the profiles in the cached home data. Changing the default invalidates the
 * home cache unless told not to, so the next load refetches.
 */
using Ralmevik.Core.Interfaces;
using MvvmCross;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.DTO;
using Ralmevik.DTO.Responses;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Options;

namespace Ralmevik.Core.Services
{
    public class HomeService : BaseService, IHomeService
    {
        private readonly IRalmevikApi _ralmevikApi;

        public HomeService(
            IRalmevikApi ralmevikApi,
            IRootStore rootStore,
            IMemoryCache memoryCache)
            : base(rootStore, memoryCache)
        {
            _ralmevikApi = ralmevikApi;
        }

        public async Task<HomeResponse> GetHomePageDataAsync(bool forceRefresh,
            CancellationToken token = default)
        {
            if (forceRefresh)
            {
                InvalidateCacheEntry(CachingConfiguration.HomeCacheKey);
            }

            return await GetFromCacheOrRequestAsync<HomeResponse>(
                CachingConfiguration.HomeCacheKey,
                () => _ralmevikApi.HomeClient.GetHomePageDataAsync(token),
                CachingConfiguration.HomeExpiration);
        }

        public async Task<PoolProfile> GetDefaultPoolProfileAsync(CancellationToken token = default)
        {
            PoolProfile defaultProfile = null;

            var mainResponse = await GetHomePageDataAsync(false);
            var profiles = mainResponse?.PoolProfile ?? new List<PoolProfile>();

            // Every profile is checked, each with its own store read, so if several match, the
            // last one wins.
            foreach (var profile in profiles)
            {
                if (await IsDefaultPoolProfile(profile.Id))
                {
                    defaultProfile = profile;
                }
            }

            if (defaultProfile == null)
            {
                // With no stored match, the profile with the greatest Id is used, compared as
                // text, so "9" ranks above "10"; with no profiles the result is null.
                defaultProfile = profiles?.OrderByDescending(x => x.Id)?.FirstOrDefault();
            }

            return defaultProfile;
        }

        public async Task<bool> SetAsDefaultAsync(string id, bool invalidateHomeCache = true)
        {
            // Update selected default profile
            await rootStore.DefaultPoolProfileStore.ClearCacheAsync();
            // Because the store was cleared just before, only this id remains, and
            // IsDefaultPoolProfile relies on that by reading only the first entry.
            await rootStore.DefaultPoolProfileStore.UpsertAsync(new PoolProfileIdStore(id));

            if (invalidateHomeCache)
            {
                InvalidateCacheEntry(CachingConfiguration.HomeCacheKey);
            }

            return true;
        }

        public async Task<bool> IsDefaultPoolProfile(string profileId)
        {
            var result = await rootStore.DefaultPoolProfileStore.GetAllAsync();
            if (result.IsNotNullOrEmpty())
            {
                var poolProfileId = result.FirstOrDefault();
                // Case-insensitive match against the stored id; an empty store means no profile is
                // the default.
                return profileId.Equals(poolProfileId.Id, StringComparison.InvariantCultureIgnoreCase);
            }

            return false;
        }

        public void InvalidateHomeCache()
        {
            InvalidateCacheEntry(CachingConfiguration.HomeCacheKey);
        }

    }
}
