/*
 * Exposes Xamarin.Essentials device and version data as static read-only properties for the rest
 * of the app.
 */
using Xamarin.Essentials;

namespace Ralmevik.Core.Tools.Helpers
{
    public static class DeviceInfoHelper
    {
        public static bool IsSimulator => DeviceInfo.DeviceType == DeviceType.Virtual;

        public static string ApplicationVersion => VersionTracking.CurrentVersion;
        public static string ApplicationBuildNumber => VersionTracking.CurrentBuild;
        /// <summary>
        /// A null manufacturer or model each falls back to Unknown separately.
        /// </summary>
        public static string Model => $"Brand: {DeviceInfo.Manufacturer ?? "Unknown"}, Model: {DeviceInfo.Model ?? "Unknown"}";

        public static DevicePlatform Platform => DeviceInfo.Platform;
    }
}
