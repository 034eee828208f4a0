// Stand-in for Akavache.Sqlite3's persistent cache: here each entry is one JSON file
// ({key, type, value}) in the cache's folder, written through a temporary file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using Newtonsoft.Json.Linq;

namespace Akavache.Sqlite3
{
    public class SQLitePersistentBlobCache : IBlobCache
    {
        readonly object _gate = new object();
        readonly string _name;

        public SQLitePersistentBlobCache(string name)
        {
            _name = name;
        }

        /// <summary>Worked out on each use, so a changed device folder or app name applies at once.</summary>
        string Folder
        {
            get
            {
                var root = System.Environment.GetEnvironmentVariable("RALMEVIK_DEVICE_DIR");
                if (string.IsNullOrEmpty(root))
                {
                    var local = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
                    root = Path.Combine(string.IsNullOrEmpty(local) ? Path.GetTempPath() : local, "Ralmevik.Device");
                }
                var dir = Path.Combine(root, "AppData", "akavache", BlobCache.ApplicationName, _name);
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        string FileOf(string key) => Path.Combine(Folder, Uri.EscapeDataString(key) + ".json");

        // Each call does its work at once and hands back its outcome, as a started Akavache
        // operation does, whether or not anyone subscribes.
        static IObservable<T> Run<T>(Func<T> work)
        {
            try
            {
                return Observable.Return(work());
            }
            catch (Exception e)
            {
                return Observable.Throw<T>(e);
            }
        }

        /// <summary>
        /// The library's Insert takes raw bytes and an optional absolute expiration; here an entry
        /// holds a JSON value and a type name, and it never expires.
        /// </summary>
        public IObservable<Unit> Insert(string key, string typeName, JToken value) => Run(() =>
        {
            var entry = new JObject
            {
                ["key"] = key,
                ["type"] = typeName,
                ["value"] = value
            };
            lock (_gate)
            {
                var path = FileOf(key);
                File.WriteAllText(path + ".tmp", entry.ToString());
                // Writing to a .tmp file and moving it over the target means a reader never sees a
                // half-written entry, and the true argument overwrites an existing key.
                File.Move(path + ".tmp", path, true);
            }
            return Unit.Default;
        });

        public IObservable<JToken> Get(string key) => Run(() =>
        {
            lock (_gate)
            {
                var entry = Read(FileOf(key));
                if (entry == null)
                    throw new KeyNotFoundException($"The given key '{key}' was not present in the cache.");
                return entry["value"];
            }
        });

        public IObservable<IEnumerable<KeyValuePair<string, string>>> GetAllKeysWithTypes() => Run(() =>
        {
            lock (_gate)
            {
                return Directory.EnumerateFiles(Folder, "*.json")
                    .Select(Read)
                    .Where(e => e != null)
                    .Select(e => new KeyValuePair<string, string>((string)e["key"], (string)e["type"]))
                    .OrderBy(k => k.Key, StringComparer.Ordinal)
                    .ToList()
                    .AsEnumerable();
            }
        });

        public IObservable<Unit> Invalidate(string key) => Run(() =>
        {
            lock (_gate)
                File.Delete(FileOf(key));
            return Unit.Default;
        });

        static JObject Read(string path) => File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : null;
    }
}
