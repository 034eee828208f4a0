// Stand-in for the few Microsoft.Maui essentials the code names (the served Maui packages throw on
// this platform too). Each answers through the Xamarin.Essentials stand-in beside it, so both names
// share one device: one preferences file, one main thread, one log.
using System;
using System.Threading.Tasks;

namespace Microsoft.Maui.Devices.Sensors
{
    /// <summary>A position in degrees; Xamarin.Essentials.Location derives from it.</summary>
    public class Location
    {
        /// <summary>
        /// Holds only latitude and longitude, where the Microsoft.Maui class also carries altitude,
        /// accuracy, a timestamp and more.
        /// </summary>
        public Location()
        {
        }

        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public override string ToString() => FormattableString.Invariant($"Latitude: {Latitude}, Longitude: {Longitude}");
    }
}

namespace Microsoft.Maui.Storage
{
    public static class Preferences
    {
        public static string Get(string key, string defaultValue) => Xamarin.Essentials.Preferences.Get(key, defaultValue);

        public static bool Get(string key, bool defaultValue) => Xamarin.Essentials.Preferences.Get(key, defaultValue);

        public static double Get(string key, double defaultValue) => Xamarin.Essentials.Preferences.Get(key, defaultValue);

        public static void Set(string key, string value) => Xamarin.Essentials.Preferences.Set(key, value);

        public static void Set(string key, bool value) => Xamarin.Essentials.Preferences.Set(key, value);
    }
}

namespace Microsoft.Maui.ApplicationModel
{
    public static class MainThread
    {
        public static void BeginInvokeOnMainThread(Action action) => Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(action);
    }

    public static class Browser
    {
        public static Task<bool> OpenAsync(string uri) =>
            Xamarin.Essentials.Browser.OpenAsync(uri, Xamarin.Essentials.BrowserLaunchMode.SystemPreferred);
    }
}

namespace Microsoft.Maui.Devices
{
    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        readonly string _name;

        internal DevicePlatform(string name)
        {
            _name = name;
        }

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");

        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");

        public bool Equals(DevicePlatform other) => string.Equals(_name, other._name);

        public override bool Equals(object obj) => obj is DevicePlatform other && Equals(other);

        public override int GetHashCode() => _name?.GetHashCode() ?? 0;

        public override string ToString() => _name ?? "Unknown";

        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);

        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);
    }

    public static class DeviceInfo
    {
        public static DevicePlatform Platform => new DevicePlatform(Xamarin.Essentials.DeviceInfo.Platform.ToString());
    }
}

// Namespaces the iOS views import without calling anything from them.
namespace Microsoft.Maui
{
    internal static class ImportedOnly
    {
    }
}

namespace Microsoft.Maui.Platform
{
    internal static class ImportedOnly
    {
    }
}

namespace Microsoft.Maui.Networking
{
    internal static class ImportedOnly
    {
    }
}

namespace Microsoft.Maui.ApplicationModel.Communication
{
    internal static class ImportedOnly
    {
    }
}
