// Stand-in for MonkeyCache (IBarrel) and MonkeyCache.FileStore (Barrel): the file barrel the app
// opens and empties at start; its entries are the files in the barrel's folder.
using System;
using System.IO;
using System.Reflection;

namespace MonkeyCache
{
    public interface IBarrel
    {
        /// <summary>Removes every entry, expired or not.</summary>
        void EmptyAll();
    }
}

namespace MonkeyCache.FileStore
{
    public class Barrel : IBarrel
    {
        static Barrel _current;

        /// <summary>
        /// Names the barrel's folder when Current is first used; unset, the started assembly's
        /// name is used.
        /// </summary>
        public static string ApplicationId { get; set; }

        public static IBarrel Current => _current ??= new Barrel();

        readonly string _folder;

        Barrel()
        {
            var root = Environment.GetEnvironmentVariable("RALMEVIK_DEVICE_DIR");
            if (string.IsNullOrEmpty(root))
            {
                var local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                root = Path.Combine(string.IsNullOrEmpty(local) ? Path.GetTempPath() : local, "Ralmevik.Device");
            }
            var id = string.IsNullOrEmpty(ApplicationId) ? Assembly.GetEntryAssembly()?.GetName().Name ?? "MonkeyCache" : ApplicationId;
            _folder = Path.Combine(root, "Cache", "monkeycache", id);
            Directory.CreateDirectory(_folder);
        }

        public void EmptyAll()
        {
            foreach (var file in Directory.EnumerateFiles(_folder))
                File.Delete(file);
        }
    }
}
