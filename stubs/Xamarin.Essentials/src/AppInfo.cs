// Stand-in for Xamarin.Essentials.AppInfo and VersionTracking. The app's version is read as a
// device reads it, from the app's manifest: an Info.plist (CFBundleShortVersionString /
// CFBundleVersion) or AndroidManifest.xml (android:versionName / android:versionCode) in the app's
// folder, else the started assembly's informational (or file) version.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Xamarin.Essentials
{
    public static class AppInfo
    {
        static readonly Lazy<(string Version, string Build)> _versions = new Lazy<(string, string)>(ReadVersions);

        public static string VersionString => _versions.Value.Version;

        internal static string BuildString => _versions.Value.Build;

        public static void ShowSettingsUI() => DeviceLog.Add("open settings: this app's settings page");

        static (string, string) ReadVersions()
        {
            var dir = AppContext.BaseDirectory;

            var plist = Path.Combine(dir, "Info.plist");
            if (File.Exists(plist))
            {
                // A plist dict is a run of <key> elements, each followed by its value element.
                var items = XDocument.Load(plist).Descendants("dict").FirstOrDefault()?.Elements().ToList();
                string Value(string key)
                {
                    var i = items?.FindIndex(e => e.Name == "key" && e.Value == key) ?? -1;
                    return i >= 0 && i + 1 < items.Count ? items[i + 1].Value : null;
                }
                var version = Value("CFBundleShortVersionString");
                if (!string.IsNullOrEmpty(version))
                    return (version, Value("CFBundleVersion") ?? version);
            }

            var manifest = Path.Combine(dir, "AndroidManifest.xml");
            if (File.Exists(manifest))
            {
                XNamespace android = "http://schemas.android.com/apk/res/android";
                var root = XDocument.Load(manifest).Root;
                var version = (string)root?.Attribute(android + "versionName");
                if (!string.IsNullOrEmpty(version))
                    return (version, (string)root.Attribute(android + "versionCode") ?? version);
            }

            var entry = Assembly.GetEntryAssembly();
            var informational = entry?.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion;
            if (!string.IsNullOrEmpty(informational))
            {
                // "1.2.3+commit" carries its source revision after the '+'.
                var plain = informational.Split('+')[0];
                return (plain, plain);
            }

            var file = entry?.GetCustomAttribute<AssemblyFileVersionAttribute>()?.Version;
            var v = Version.TryParse(file, out var parsed) ? parsed : entry?.GetName().Version ?? new Version(0, 0, 0, 0);
            return ($"{v.Major}.{v.Minor}.{Math.Max(v.Build, 0)}", Math.Max(v.Revision, 0).ToString());
        }
    }

    /// <summary>
    /// Versions the app has run as, kept in the preferences file as comma-separated lists, as
    /// Track() records them.
    /// </summary>
    public static class VersionTracking
    {
        const string VersionsKey = "VersionTracking.Versions";
        const string BuildsKey = "VersionTracking.Builds";

        public static string CurrentVersion => AppInfo.VersionString;

        public static string CurrentBuild => AppInfo.BuildString;

        public static void Track()
        {
            Append(VersionsKey, CurrentVersion);
            Append(BuildsKey, CurrentBuild);
        }

        static void Append(string key, string value)
        {
            var seen = Preferences.Get(key, string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            if (!seen.Contains(value))
            {
                seen.Add(value);
                Preferences.Set(key, string.Join(",", seen));
            }
        }
    }
}
