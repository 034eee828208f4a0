// Stand-in for Xamarin.Essentials: where the device stand-in keeps its files (preferences,
// permissions, app data, cache), and a small key/value file store they share.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Xamarin.Essentials
{
    internal static class DeviceFolder
    {
        /// <summary>
        /// $RALMEVIK_DEVICE_DIR when set (so tests can isolate the device), else a folder under the
        /// user's local app data. Read on every call, so a changed variable takes effect at once.
        /// </summary>
        public static string Root
        {
            get
            {
                var dir = System.Environment.GetEnvironmentVariable("RALMEVIK_DEVICE_DIR");
                if (string.IsNullOrEmpty(dir))
                {
                    var local = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
                    if (string.IsNullOrEmpty(local))
                        local = Path.GetTempPath();
                    dir = Path.Combine(local, "Ralmevik.Device");
                }
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static string Sub(string name)
        {
            var dir = Path.Combine(Root, name);
            Directory.CreateDirectory(dir);
            return dir;
        }
    }

    /// <summary>
    /// A JSON file of string values, read and written whole under one lock; writes go through a
    /// temporary file so a crash never leaves half a file.
    /// </summary>
    internal sealed class KeyValueFile
    {
        static readonly object Gate = new object();
        readonly string _fileName;

        public KeyValueFile(string fileName)
        {
            _fileName = fileName;
        }

        string PathNow => Path.Combine(DeviceFolder.Root, _fileName);

        public string Get(string key)
        {
            lock (Gate)
            {
                return Load(PathNow).TryGetValue(key, out var value) ? value : null;
            }
        }

        public void Set(string key, string value)
        {
            lock (Gate)
            {
                var path = PathNow;
                var all = Load(path);
                if (value == null)
                    all.Remove(key);
                else
                    all[key] = value;
                var tmp = path + ".tmp";
                File.WriteAllText(tmp, JsonSerializer.Serialize(all, new JsonSerializerOptions { WriteIndented = true }));
                File.Move(tmp, path, true);
            }
        }

        static Dictionary<string, string> Load(string path)
        {
            if (!File.Exists(path))
                return new Dictionary<string, string>();
            try
            {
                return JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                       ?? new Dictionary<string, string>();
            }
            catch (JsonException)
            {
                // A damaged file reads as empty, as a wiped device would.
                return new Dictionary<string, string>();
            }
        }
    }

    /// <summary>
    /// What the device stand-in was asked to do that leaves the app (open a page, dial, vibrate,
    /// open settings): printed on standard output and kept here for the text screens.
    /// </summary>
    public static class DeviceLog
    {
        static readonly List<string> _entries = new List<string>();

        public static IReadOnlyList<string> Entries
        {
            get { lock (_entries) return _entries.ToArray(); }
        }

        internal static void Add(string entry)
        {
            lock (_entries)
                _entries.Add(entry);
            Console.WriteLine($"[device] {entry}");
        }
    }
}
