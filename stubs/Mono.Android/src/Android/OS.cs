// Stand-in for Android.OS (Bundle, Build, Process, Handler, Looper), Android.Util (Log,
// DisplayMetrics, TypedValue, the XML attribute set of inflated views), Android.Net.Uri,
// Android.Provider.Settings, Android.Locations and Android.Media on the text device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Runtime;

namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public Bundle() { }

        public Bundle(Bundle other)
        {
            if (other != null)
                PutAll(other);
        }

        public static Bundle Empty => new Bundle();

        public bool IsEmpty => _values.Count == 0;

        public ICollection<string> KeySet() => _values.Keys.ToList();

        public bool ContainsKey(string key) => _values.ContainsKey(key);

        public object Get(string key) => _values.TryGetValue(key, out var v) ? v : null;

        internal void Put(string key, object value) => _values[key] = value;

        public void PutAll(Bundle other)
        {
            foreach (var pair in other._values)
                _values[pair.Key] = pair.Value;
        }

        public void PutString(string key, string value) => _values[key] = value;

        public void PutInt(string key, int value) => _values[key] = value;

        public void PutBoolean(string key, bool value) => _values[key] = value;

        public string GetString(string key) => Get(key) as string;

        public int GetInt(string key) => GetInt(key, 0);

        public int GetInt(string key, int defaultValue) => Get(key) is int i ? i : defaultValue;

        public bool GetBoolean(string key, bool defaultValue = false) => Get(key) is bool b ? b : defaultValue;

        public void Remove(string key) => _values.Remove(key);
    }

    public enum BuildVersionCodes
    {
        M = 23,
        N = 24,
        O = 26,
        P = 28,
        Q = 29,
    }

    public static class Build
    {
        /// <summary>
        /// These are fixed strings here, where Android reads the manufacturer and model from the
        /// device.
        /// </summary>
        public const string Manufacturer = "Ralmevik";
        public const string Model = "Text device";

        public static class VERSION
        {
            /// <summary>The text device reports Android 10.</summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Q;

            public const string Release = "10";
        }
    }

    public static class Process
    {
        public static int MyPid() => Environment.ProcessId;

        /// <summary>
        /// Any other pid is ignored here, where Android sends that process a kill signal.
        /// </summary>
        public static void KillProcess(int pid)
        {
            if (pid == MyPid())
                Device.Exit("process killed");
        }
    }

    public sealed class Looper : Java.Lang.Object
    {
        public static Looper MainLooper { get; } = new Looper();

        public static Looper MyLooper() => Device.IsMainThread ? MainLooper : null;
    }

    public class Handler : Java.Lang.Object
    {
        public Handler() { }

        /// <summary>
        /// The looper is ignored, and every post goes to the device's queue whatever looper is
        /// given.
        /// </summary>
        public Handler(Looper looper) { }

        public bool Post(Action action)
        {
            Device.Post(action);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis)
        {
            Device.PostDelayed(action, delayMillis);
            return true;
        }
    }
}

namespace Android.Util
{
    public class AndroidException : Java.Lang.Exception
    {
        public AndroidException(string message) : base(message) { }
    }

    public class AndroidRuntimeException : Java.Lang.RuntimeException
    {
        public AndroidRuntimeException(string message) : base(message) { }
    }

    /// <summary>The device log: lines written to logcat.txt in the device folder (the screen is
    /// standard output).</summary>
    public static class Log
    {
        static readonly object _lock = new object();

        /// <summary>
        /// This always returns 0, where Android's Log methods return the number of bytes written.
        /// </summary>
        static int Write(char level, string tag, string msg)
        {
            try
            {
                lock (_lock)
                {
                    Directory.CreateDirectory(Device.DeviceDir);
                    File.AppendAllText(Path.Combine(Device.DeviceDir, "logcat.txt"), $"{DateTime.Now:HH:mm:ss.fff} {level}/{tag}: {msg}{Environment.NewLine}");
                }
            }
            catch (IOException)
            {
            }
            return 0;
        }

        static string Format(string format, object[] args)
        {
            if (args == null || args.Length == 0)
                return format;
            try { return string.Format(format, args); }
            catch (FormatException) { return format + " " + string.Join(" ", args); }
        }

        public static int Debug(string tag, string msg) => Write('D', tag, msg);
        public static int Debug(string tag, string format, params object[] args) => Write('D', tag, Format(format, args));
        public static int Info(string tag, string msg) => Write('I', tag, msg);
        public static int Info(string tag, string format, params object[] args) => Write('I', tag, Format(format, args));
        public static int Warn(string tag, string msg) => Write('W', tag, msg);
        public static int Warn(string tag, string format, params object[] args) => Write('W', tag, Format(format, args));
        public static int Error(string tag, string msg) => Write('E', tag, msg);
        public static int Error(string tag, string format, params object[] args) => Write('E', tag, Format(format, args));
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        /// <summary>
        /// These are fixed values, not the host's: 1080 × 1920 pixels at density 2 (320 dpi), so
        /// ApplyDimension turns 16 dip into 32 pixels.
        /// </summary>
        public float Density { get; set; } = 2f;
        public float ScaledDensity { get; set; } = 2f;
        public int WidthPixels { get; set; } = 1080;
        public int HeightPixels { get; set; } = 1920;
        public int DensityDpi { get; set; } = 320;
    }

    public enum ComplexUnitType
    {
        Px = 0,
        Dip = 1,
        Sp = 2,
        Pt = 3,
    }

    public class TypedValue : Java.Lang.Object
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            switch (unit)
            {
                case ComplexUnitType.Dip: return value * metrics.Density;
                case ComplexUnitType.Sp: return value * metrics.ScaledDensity;
                // Points use DensityDpi here, where Android uses the metrics' xdpi: 9 pt gives 9 ×
                // 320 / 72 = 40.
                case ComplexUnitType.Pt: return value * metrics.DensityDpi / 72f;
                default: return value;
            }
        }
    }

    public interface IAttributeSet : IJavaObject
    {
        int AttributeCount { get; }
        string GetAttributeValue(string namespaceUri, string name);
    }
}

namespace Android.App
{
    /// <summary>The attributes of one element of a layout file.</summary>
    internal sealed class XmlAttributeSet : Java.Lang.Object, Android.Util.IAttributeSet
    {
        internal const string AndroidNs = "http://schemas.android.com/apk/res/android";
        readonly XElement _element;

        internal XmlAttributeSet(XElement element) { _element = element; }

        public int AttributeCount => _element.Attributes().Count(a => !a.IsNamespaceDeclaration);

        public string GetAttributeValue(string namespaceUri, string name)
            => (string)_element.Attribute(XName.Get(name, namespaceUri ?? string.Empty));

        /// <summary>"android:x" is the framework attribute x; any other name is the app's attribute
        /// of that name, whatever prefix the file gives it.</summary>
        internal string Get(string name)
        {
            if (name.StartsWith("android:", StringComparison.Ordinal))
                return GetAttributeValue(AndroidNs, name.Substring("android:".Length));
            return _element.Attributes().FirstOrDefault(a => !a.IsNamespaceDeclaration && a.Name.LocalName == name
                && a.Name.NamespaceName != AndroidNs)?.Value;
        }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string _text;

        Uri(string text) { _text = text; }

        /// <summary>
        /// Null gives null here, whereas Android's Uri.parse throws NullPointerException.
        /// </summary>
        public static Uri Parse(string uriString) => uriString == null ? null : new Uri(uriString);

        public string Scheme
        {
            get
            {
                var colon = _text.IndexOf(':');
                return colon > 0 ? _text.Substring(0, colon) : null;
            }
        }

        public string Host => System.Uri.TryCreate(_text, UriKind.Absolute, out var u) ? u.Host : null;

        public override string ToString() => _text;
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionSettings = "android.settings.SETTINGS";
        public const string ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";
        public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";
    }
}

namespace Android.Locations
{
    /// <summary>The text device has its network location provider on.</summary>
    public class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps";
        public const string NetworkProvider = "network";
        public const string PassiveProvider = "passive";

        /// <summary>
        /// enabledOnly is ignored, so GPS is listed even though IsProviderEnabled reports it off.
        /// </summary>
        public IList<string> GetProviders(bool enabledOnly) => new List<string> { PassiveProvider, NetworkProvider, GpsProvider };

        public bool IsProviderEnabled(string provider) => provider == NetworkProvider || provider == PassiveProvider;
    }
}

namespace Android.Media
{
    /// <summary>Plays nothing: the text device has no screen for video. It keeps the player's state.</summary>
    public class MediaPlayer : Java.Lang.Object
    {
        public bool Looping { get; set; }
        public bool IsPlaying { get; private set; }

        public void SetDataSource(Java.IO.FileDescriptor fd, long offset, long length) { }
        public void SetDisplay(Android.Views.ISurfaceHolder holder) { }
        public void Prepare() { }
        /// <summary>
        /// Start needs no data source or Prepare here, while Android throws IllegalStateException
        /// when it is called in the wrong state.
        /// </summary>
        public void Start() => IsPlaying = true;
        public void Pause() => IsPlaying = false;
        public void Stop() => IsPlaying = false;
        public void Reset() => IsPlaying = false;
        public void Release() => IsPlaying = false;
    }
}
