// Stand-in for Akavache: the cache interface, the shared caches, and the object methods the
// stores await (System.Reactive observables, as Akavache's are).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reflection;
using Akavache.Sqlite3;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Akavache
{
    /// <summary>
    /// Entries are JSON values stored with the name of their type; a missing key gives
    /// KeyNotFoundException.
    /// </summary>
    public interface IBlobCache
    {
        IObservable<Unit> Insert(string key, string typeName, JToken value);

        IObservable<JToken> Get(string key);

        IObservable<IEnumerable<KeyValuePair<string, string>>> GetAllKeysWithTypes();

        IObservable<Unit> Invalidate(string key);
    }

    public static class BlobCache
    {
        static string _applicationName;

        /// <summary>Names the app's cache folder; by default the started assembly's name.</summary>
        public static string ApplicationName
        {
            get => _applicationName ??= Assembly.GetEntryAssembly()?.GetName().Name ?? "Akavache";
            set => _applicationName = value;
        }

        /// <summary>The persistent cache of this device.</summary>
        public static IBlobCache LocalMachine { get; } = new SQLitePersistentBlobCache("LocalMachine");
    }

    public static class JsonSerializationMixin
    {
        // The cache's own settings: the app's global JsonConvert defaults do not apply, so every
        // property comes back as it went in.
        static readonly JsonSerializer Serializer = JsonSerializer.Create(new JsonSerializerSettings());

        static string TypeName<T>() => typeof(T).FullName;

        public static IObservable<Unit> InsertObject<T>(this IBlobCache blobCache, string key, T value) =>
            blobCache.Insert(key, TypeName<T>(), value == null ? JValue.CreateNull() : JToken.FromObject(value, Serializer));

        public static IObservable<T> GetObject<T>(this IBlobCache blobCache, string key) =>
            blobCache.Get(key).Select(token => token.ToObject<T>(Serializer));

        public static IObservable<IEnumerable<T>> GetAllObjects<T>(this IBlobCache blobCache) =>
            blobCache.GetAllKeysWithTypes()
                .Select(keys => keys.Where(k => k.Value == TypeName<T>()).Select(k => k.Key).ToList())
                .SelectMany(keys => keys.Select(k => blobCache.Get(k).Catch<JToken, KeyNotFoundException>(_ => Observable.Empty<JToken>()))
                    .Concat()
                    .Select(token => token.ToObject<T>(Serializer))
                    .ToList()
                    .Select(list => (IEnumerable<T>)list));

        public static IObservable<Unit> InvalidateAllObjects<T>(this IBlobCache blobCache) =>
            blobCache.GetAllKeysWithTypes()
                .SelectMany(keys => keys.Where(k => k.Value == TypeName<T>()).Select(k => blobCache.Invalidate(k.Key)).Concat().LastOrDefaultAsync())
                .Select(_ => Unit.Default);
    }
}
