using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Ralmevik.SAL;

namespace Ralmevik.Core.Tools.Extensions
{
    /// <summary>
    /// A list saved under a key with an expiry and looked up by its array type, kept in memory for
    /// the life of the process (the device service's cache).
    /// </summary>
    public static class CacheExtensions
    {
        static readonly ConcurrentDictionary<Type, (string Key, object Items, DateTime Saved, DateTime Expires)> _entries = new ConcurrentDictionary<Type, (string, object, DateTime, DateTime)>();

        public static void Save<T>(this List<T> items, string key, TimeSpan expireIn)
        {
            _entries[typeof(T[])] = (key, items.ToArray(), DateTime.Now, DateTime.Now + expireIn);
        }

        /// <summary>When the T entry was saved; DateTime.MinValue while there is none.</summary>
        public static DateTime GetCacheTime<T>(this IRalmevikApi api)
            => _entries.TryGetValue(typeof(T), out var entry) ? entry.Saved : DateTime.MinValue;

        /// <summary>True while there is no T entry or its expiry has passed.</summary>
        public static bool HasCacheExpired<T>(this IRalmevikApi api)
            => !_entries.TryGetValue(typeof(T), out var entry) || entry.Expires <= DateTime.Now;

        /// <summary>The saved copy of a list of this type; the list itself while none is saved.</summary>
        public static T[] GetFromCache<T>(this List<T> items)
            => _entries.TryGetValue(typeof(T[]), out var entry) ? (T[])entry.Items : items.ToArray();
    }
}
