// Stand-in for Android.Content (Context, ContextWrapper, Intent, BroadcastReceiver, dialog
// interfaces), Android.Content.PM and Android.Content.Res. A context's files live in the device
// folder ($RALMEVIK_DEVICE_DIR, else <local app data>/Ralmevik.Device, as Xamarin.Essentials'
// stand-in keeps them); resources come from the app's Resource class.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";
        public const string LocationService = "location";
        public const string NotificationService = "notification";
        public const string LayoutInflaterService = "layout_inflater";
        public const string AlarmService = "alarm";

        protected Context() { }

        protected Context(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public virtual Context ApplicationContext => Application.Context;

        public virtual Res.Resources Resources => Res.Resources.Instance;

        public virtual Res.AssetManager Assets => Res.AssetManager.Instance;

        public virtual string PackageName => Device.PackageName;

        public virtual PM.PackageManager PackageManager => PM.PackageManager.Instance;

        public virtual Java.Lang.Object GetSystemService(string name) => Device.GetSystemService(name, this);

        public virtual string GetString(int resId) => Res.Resources.Instance.GetString(resId);

        public Res.TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs) => ObtainStyledAttributes(set, attrs, 0, 0);

        /// <summary>
        /// defStyleAttr and defStyleRes are ignored and no theme or style is consulted, so only
        /// attributes written on the view's XML give values, unlike Android, which falls back to
        /// the style and the theme.
        /// </summary>
        public Res.TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes)
            => new Res.TypedArray(set, attrs);

        public virtual Stream OpenFileInput(string name)
        {
            var path = Path.Combine(Device.FilesDir, name);
            if (!File.Exists(path))
                throw new Java.IO.FileNotFoundException(path + " (No such file or directory)");
            return File.OpenRead(path);
        }

        public virtual Stream OpenFileOutput(string name, FileCreationMode mode)
        {
            Directory.CreateDirectory(Device.FilesDir);
            var path = Path.Combine(Device.FilesDir, name);
            return mode.HasFlag(FileCreationMode.Append) ? new FileStream(path, FileMode.Append) : File.Create(path);
        }

        /// <summary>
        /// The stub starts the activity without a caller and skips the check Android makes, which
        /// throws when an activity is started from outside an activity without the NewTask flag.
        /// </summary>
        public virtual void StartActivity(Intent intent) => Device.StartActivity(intent, null, -1);

        public virtual void SendBroadcast(Intent intent) => Device.SendBroadcast(this, intent);

        public virtual void RegisterActivityLifecycleCallbacks(Application.IActivityLifecycleCallbacks callback) => Device.LifecycleCallbacks.Add(callback);

        public virtual void UnregisterActivityLifecycleCallbacks(Application.IActivityLifecycleCallbacks callback) => Device.LifecycleCallbacks.Remove(callback);
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper() { }

        public ContextWrapper(Context baseContext) { BaseContext = baseContext; }

        protected ContextWrapper(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public Context BaseContext { get; private set; }

        protected void AttachBaseContext(Context baseContext) => BaseContext = baseContext;
    }

    [Flags]
    public enum FileCreationMode
    {
        Private = 0,
        Append = 32768,
    }

    [Flags]
    public enum ActivityFlags
    {
        BroughtToFront = 4194304,
        ClearTop = 67108864,
        NewTask = 268435456,
        SingleTop = 536870912,
        ClearTask = 32768,
        NoHistory = 1073741824,
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryHome = "android.intent.category.HOME";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        readonly HashSet<string> _categories = new HashSet<string>();
        Bundle _extras;

        public Intent() { }

        public Intent(string action) { Action = action; }

        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }

        public Intent(Context packageContext, Type type) { Component = type; }

        public Intent(Intent other)
        {
            Action = other.Action;
            Data = other.Data;
            Component = other.Component;
            Flags = other.Flags;
            foreach (var c in other._categories)
                _categories.Add(c);
            if (other._extras != null)
                _extras = new Bundle(other._extras);
        }

        public string Action { get; set; }

        public Android.Net.Uri Data { get; set; }

        public string DataString => Data?.ToString();

        /// <summary>The activity class an explicit intent names.</summary>
        public Type Component { get; set; }

        public ActivityFlags Flags { get; set; }

        public ICollection<string> Categories => _categories;

        public Bundle Extras => _extras == null ? null : new Bundle(_extras);

        public Intent SetAction(string action)
        {
            Action = action;
            return this;
        }

        public Intent SetData(Android.Net.Uri data)
        {
            Data = data;
            return this;
        }

        public Intent SetFlags(ActivityFlags flags)
        {
            Flags = flags;
            return this;
        }

        public Intent AddFlags(ActivityFlags flags)
        {
            Flags |= flags;
            return this;
        }

        public Intent AddCategory(string category)
        {
            _categories.Add(category);
            return this;
        }

        public bool HasCategory(string category) => _categories.Contains(category);

        public Intent SetClass(Context packageContext, Type type)
        {
            Component = type;
            return this;
        }

        Bundle ExtrasForWrite => _extras ??= new Bundle();

        public Intent PutExtra(string name, string value) { ExtrasForWrite.PutString(name, value); return this; }
        public Intent PutExtra(string name, int value) { ExtrasForWrite.PutInt(name, value); return this; }
        public Intent PutExtra(string name, long value) { ExtrasForWrite.Put(name, value); return this; }
        public Intent PutExtra(string name, bool value) { ExtrasForWrite.PutBoolean(name, value); return this; }
        public Intent PutExtra(string name, Bundle value) { ExtrasForWrite.Put(name, value); return this; }
        public Intent PutExtra(string name, IParcelable value) { ExtrasForWrite.Put(name, value); return this; }

        public Intent PutExtras(Bundle extras)
        {
            ExtrasForWrite.PutAll(extras);
            return this;
        }

        public bool HasExtra(string name) => _extras != null && _extras.ContainsKey(name);

        public int GetIntExtra(string name, int defaultValue) => _extras == null ? defaultValue : _extras.GetInt(name, defaultValue);

        public string GetStringExtra(string name) => _extras?.GetString(name);

        public bool GetBooleanExtra(string name, bool defaultValue) => _extras == null ? defaultValue : _extras.GetBoolean(name, defaultValue);

        public IParcelable GetParcelableExtra(string name) => _extras?.Get(name) as IParcelable;

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.ExtrasForWrite.Put(ExtraIntent, target);
            chooser.ExtrasForWrite.PutString(ExtraTitle, title);
            return chooser;
        }

        internal Intent InnerIntent => _extras?.Get(ExtraIntent) as Intent;

        public override string ToString()
            => "Intent { " + string.Join(" ", new[] { Action == null ? null : "act=" + Action, Data == null ? null : "dat=" + Data,
                Component == null ? null : "cmp=" + Component.FullName, _categories.Count == 0 ? null : "cat=[" + string.Join(",", _categories) + "]" }
                .Where(s => s != null)) + " }";
    }

    public interface IParcelable : IJavaObject { }

    public class ActivityNotFoundException : Java.Lang.RuntimeException
    {
        public ActivityNotFoundException(string message) : base(message) { }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        protected BroadcastReceiver() { }

        protected BroadcastReceiver(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public abstract void OnReceive(Context context, Intent intent);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Enabled { get; set; } = true;
        public bool Exported { get; set; }
        public string Name { get; set; }
        public string Label { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
        public string DataHost { get; set; }
        public string DataPathPrefix { get; set; }
        public int Priority { get; set; }
    }

    public interface IDialogInterface : IJavaObject
    {
        void Cancel();
        void Dismiss();
    }

    public interface IDialogInterfaceOnClickListener : IJavaObject
    {
        void OnClick(IDialogInterface dialog, int which);
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 128,
        ScreenSize = 1024,
        KeyboardHidden = 32,
    }

    public enum LaunchMode
    {
        Multiple = 0,
        SingleTop = 1,
        SingleTask = 2,
        SingleInstance = 3,
    }

    public enum ScreenOrientation
    {
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0,
    }

    public class ApplicationInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
    }

    public class ResolveInfo : Java.Lang.Object
    {
    }

    /// <summary>The device's package list: only this app is installed.</summary>
    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();

        public ApplicationInfo GetApplicationInfo(string packageName, int flags)
        {
            if (packageName != Device.PackageName)
                throw new NameNotFoundException(packageName);
            return new ApplicationInfo { PackageName = packageName };
        }

        public ApplicationInfo GetApplicationInfo(string packageName, PackageInfoFlags flags) => GetApplicationInfo(packageName, (int)flags);

        /// <summary>Only the app's own activities resolve; no other app is installed.</summary>
        public ResolveInfo ResolveActivity(Intent intent, int flags) => intent?.Component != null ? new ResolveInfo() : null;

        public ResolveInfo ResolveActivity(Intent intent, PackageInfoFlags flags) => ResolveActivity(intent, (int)flags);

        public class NameNotFoundException : Android.Util.AndroidException
        {
            public NameNotFoundException(string name) : base(name) { }
        }
    }

    [Flags]
    public enum PackageInfoFlags
    {
        None = 0,
        MatchDefaultOnly = 65536,
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources Instance = new Resources();

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();

        /// <summary>The number of a resource by name; 0 if the app has none by that name.</summary>
        public int GetIdentifier(string name, string defType, string defPackage)
            => defPackage == "android" ? Android.Resource.GetIdentifier(name, defType) : ResourceTable.GetIdentifier(name, defType);

        public string GetResourceEntryName(int resid) => ResourceTable.NameOf(resid) ?? throw new NotFoundException($"#0x{resid:x}");

        /// <summary>
        /// This reads the same ResourceTable lookup as GetResourceEntryName, so a string resource
        /// gives the same text as its entry name, whereas Android returns the string's value.
        /// </summary>
        public string GetString(int id) => ResourceTable.NameOf(id) ?? throw new NotFoundException($"String resource ID #0x{id:x}");

        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => Android.Graphics.Drawables.Drawable.FromResource(id);

        public Android.Graphics.Color GetColor(int id) => Android.Graphics.Color.FromResource(id);

        public class NotFoundException : Android.Util.AndroidRuntimeException
        {
            public NotFoundException(string message) : base(message) { }
        }
    }

    public class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager Instance = new AssetManager();

        /// <summary>The app ships no assets; every open fails as for a missing file.</summary>
        public AssetFileDescriptor OpenFd(string fileName) => throw new Java.IO.FileNotFoundException(fileName);

        public Stream Open(string fileName) => throw new Java.IO.FileNotFoundException(fileName);
    }

    public class AssetFileDescriptor : Java.Lang.Object
    {
        public Java.IO.FileDescriptor FileDescriptor { get; }
        public long StartOffset { get; }
        public long Length { get; }
    }

    /// <summary>Values of a view's XML attributes, for a declare-styleable array.</summary>
    public class TypedArray : Java.Lang.Object
    {
        readonly Dictionary<int, string> _values = new Dictionary<int, string>();

        internal TypedArray(IAttributeSet set, int[] attrs)
        {
            if (set == null || attrs == null)
                return;
            foreach (var attr in ResourceTable.StyleableAttributes(attrs))
            {
                // Only an XmlAttributeSet gives values, and each attribute's text is stored raw
                // without resolving references, unlike Android, which also resolves references and
                // falls back to theme defaults.
                var value = (set as XmlAttributeSet)?.Get(attr.Value);
                if (value != null)
                    _values[attr.Key] = value;
            }
        }

        public bool GetBoolean(int index, bool defValue) => _values.TryGetValue(index, out var v) && bool.TryParse(v, out var b) ? b : defValue;

        public string GetString(int index) => _values.TryGetValue(index, out var v) ? v : null;

        public int GetInt(int index, int defValue) => _values.TryGetValue(index, out var v) && int.TryParse(v, out var i) ? i : defValue;

        public bool HasValue(int index) => _values.ContainsKey(index);

        /// <summary>
        /// An empty body, so the array stays readable after Recycle, unlike Android, where using a
        /// recycled TypedArray throws.
        /// </summary>
        public void Recycle() { }
    }
}

namespace Java.IO
{
    public class FileDescriptor : Java.Lang.Object { }
}
