/*
 * Gives services a shared memory-cache layer: a fetch-once helper that stores network results with
 * an absolute expiry, plus direct insert and removal. Cached fetches are tied to one of two static
 * cancellation sources that every service shares. Cancelling the non-static source evicts all
 * regular entries at once, while static entries stay until they expire.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Primitives;

namespace Ralmevik.Core.Services
{
    public abstract class BaseService
    {
        public BaseService(IRootStore rootStore, IMemoryCache memoryCache)
        {
            this.rootStore = rootStore;
            this.memoryCache = memoryCache;
        }

        protected readonly IRootStore rootStore;
        protected readonly IMemoryCache memoryCache;
        private static CancellationTokenSource _resetCacheToken = new CancellationTokenSource();
        private static CancellationTokenSource _resetStaticCacheToken = new CancellationTokenSource();

        // Can only be invalidated by an update, app relaunch, or by invalidating the cache
        protected virtual Task<T> GetFromCacheOrRequestStaticDataAsync<T>(string key, Func<Task<T>> getFromNetworkAsync, TimeSpan timeSpan) where T : new()
            => GetFromCacheOrRequestAsync(key, getFromNetworkAsync, timeSpan, isStatic: true);

        protected virtual async Task<T> GetFromCacheOrRequestAsync<T>(string key, Func<Task<T>> getFromNetworkAsync, TimeSpan timeSpan, bool isStatic = false) where T : new()
        {
            // On a hit the cached value is returned without calling the delegate. A null result is
            // returned but not stored, so the next call fetches again. Example: a 10-minute
            // timeSpan keeps the entry until ten minutes pass or its reset token is cancelled.
            if (!memoryCache.TryGetValue(key, out T cacheEntry)) {
                cacheEntry = await getFromNetworkAsync().ConfigureAwait(false);

                if (cacheEntry != null) {
                    var cacheOptions = new MemoryCacheEntryOptions {
                        AbsoluteExpirationRelativeToNow = timeSpan,
                    }.AddExpirationToken(isStatic ? new CancellationChangeToken(_resetStaticCacheToken.Token) : new CancellationChangeToken(_resetCacheToken.Token));

                    memoryCache.Set(key, cacheEntry, cacheOptions);
                }
            }

            return cacheEntry;
        }

        /// <summary>
        /// Entries set here have no reset token, so InvalidateAllCacheEntries leaves them in place;
        /// they go by expiry or by InvalidateCacheEntry.
        /// </summary>
        protected void InsertCacheEntry<T>(string key, T cacheValue, TimeSpan timeSpan)
        {
            memoryCache.Set(key, cacheValue, timeSpan);
        }

        protected void InvalidateCacheEntry(string key)
        {
            memoryCache.Remove(key);
        }

        protected void InvalidateAllCacheEntries()
        {
            // Cancelling fires the change token of every entry tied to the old source, which
            // evicts them. A new source then serves entries cached afterwards.
            if (_resetCacheToken != null && !_resetCacheToken.IsCancellationRequested && _resetCacheToken.Token.CanBeCanceled) {
                _resetCacheToken.Cancel();
                _resetCacheToken.Dispose();
            }

            _resetCacheToken = new CancellationTokenSource();
        }
    }
}
