// Stand-in for Xamarin.Essentials.DeviceInfo: the platform is the one whose stand-in the app was
// started on (an app built on the iOS stand-in, Xamarin.iOS, is iOS; on Mono.Android, Android);
// the OS version is this machine's. There is no manufacturer or model to tell, and the device is
// a virtual one.
using System;
using System.Linq;
using System.Reflection;

namespace Xamarin.Essentials
{
    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        readonly string _name;

        DevicePlatform(string name)
        {
            _name = name;
        }

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");

        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");

        public static DevicePlatform Unknown { get; } = new DevicePlatform("Unknown");

        public bool Equals(DevicePlatform other) => string.Equals(_name ?? "Unknown", other._name ?? "Unknown");

        public override bool Equals(object obj) => obj is DevicePlatform other && Equals(other);

        public override int GetHashCode() => (_name ?? "Unknown").GetHashCode();

        public override string ToString() => _name ?? "Unknown";

        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);

        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);
    }

    public enum DeviceType
    {
        Unknown = 0,
        Physical = 1,
        Virtual = 2
    }

    public static class DeviceInfo
    {
        public static DevicePlatform Platform
        {
            get
            {
                var names = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name)
                    .Concat(Assembly.GetEntryAssembly()?.GetReferencedAssemblies().Select(a => a.Name) ?? Enumerable.Empty<string>())
                    .ToList();
                if (names.Contains("Xamarin.iOS"))
                    return DevicePlatform.iOS;
                if (names.Contains("Mono.Android"))
                    return DevicePlatform.Android;
                return DevicePlatform.Unknown;
            }
        }

        public static Version Version => Environment.OSVersion.Version;

        public static string Manufacturer => null;

        public static string Model => null;

        public static DeviceType DeviceType => DeviceType.Virtual;

        // Both device stand-ins are phones.
        public static DeviceIdiom Idiom => DeviceIdiom.Phone;
    }

    public enum DeviceIdiom
    {
        Unknown,
        Phone,
        Tablet,
        Desktop,
        TV,
        Watch
    }
}
