// Stand-in for Android.App: the application, activities (life cycle in the platform's order,
// driven by Android.App.Device), the manifest attributes, dialogs, notifications and pending
// intents of the text device.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        Ok = -1,
        FirstUser = 1,
    }

    public class Application : ContextWrapper
    {
        public Application() { }

        protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>The application's context, as Application.Context gives it.</summary>
        public static Context Context => Device.Application;

        public virtual void OnCreate() { }

        public virtual void OnTerminate() { }

        public interface IActivityLifecycleCallbacks : IJavaObject
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);
            void OnActivityDestroyed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, Bundle outState);
            void OnActivityStarted(Activity activity);
            void OnActivityStopped(Activity activity);
        }
    }

    public class Activity : ContextThemeWrapper
    {
        Window _window;
        IMenu _optionsMenu;

        public Activity() { }

        protected Activity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Intent Intent { get; set; }

        public Window Window => _window ??= new Window(this);

        public LayoutInflater LayoutInflater => LayoutInflater.From(this);

        public MenuInflater MenuInflater => new MenuInflater();

        public Application Application => Device.Application;

        public override Context ApplicationContext => Device.Application;

        public string Title { get; set; }

        public bool IsFinishing { get; internal set; }

        public bool IsDestroyed { get; internal set; }

        public bool IsTaskRoot => Device.IsTaskRoot(this);

        public Activity Parent => null;

        /// <summary>Where the activity is in its life cycle (0 none, 1 created, 2 started, 3 resumed).</summary>
        internal int LifecycleState { get; set; }

        internal int RequestCode { get; set; } = -1;

        internal Activity Caller { get; set; }

        internal Result ResultCode { get; private set; } = Result.Canceled;

        internal Intent ResultData { get; private set; }

        internal IMenu OptionsMenu => _optionsMenu;

        public T FindViewById<T>(int id) where T : View => Window.DecorView.FindViewById<T>(id);

        public View FindViewById(int id) => Window.DecorView.FindViewById(id);

        public View CurrentFocus => Device.FocusedView;

        public virtual void SetContentView(int layoutResID)
        {
            Window.ContentParent.RemoveAllViews();
            LayoutInflater.Inflate(layoutResID, Window.ContentParent, true);
        }

        public virtual void SetContentView(View view)
        {
            Window.ContentParent.RemoveAllViews();
            Window.ContentParent.AddView(view);
        }

        /// <summary>
        /// The feature is ignored and the answer is always true, whereas Android applies the
        /// feature and throws if it is requested after content has been added.
        /// </summary>
        public bool RequestWindowFeature(WindowFeatures featureId) => true;

        /// <summary>
        /// An empty body: the theme is ignored, unlike Android, which applies it to the activity.
        /// </summary>
        public void SetTheme(int resid) { }

        public void RunOnUiThread(Action action)
        {
            if (Device.IsMainThread)
                action();
            else
                Device.Post(action);
        }

        public void OverridePendingTransition(int enterAnim, int exitAnim) { }

        public virtual void Finish() => Device.FinishActivity(this);

        public void SetResult(Result resultCode) => SetResult(resultCode, null);

        public void SetResult(Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public override void StartActivity(Intent intent) => Device.StartActivity(intent, this, -1);

        public virtual void StartActivityForResult(Intent intent, int requestCode) => Device.StartActivity(intent, this, requestCode);

        public void InvalidateOptionsMenu() => Device.Post(() => Device.CreateOptionsMenu(this));

        internal void SetOptionsMenu(IMenu menu) => _optionsMenu = menu;

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        protected virtual void OnPostCreate(Bundle savedInstanceState) { }

        protected virtual void OnStart() { }

        protected virtual void OnRestart() { }

        protected virtual void OnResume() { }

        protected virtual void OnPostResume() { }

        protected virtual void OnPause() { }

        protected virtual void OnStop() { }

        protected virtual void OnDestroy() { }

        protected virtual void OnNewIntent(Intent intent) { }

        protected virtual void OnSaveInstanceState(Bundle outState) { }

        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }

        public virtual void OnBackPressed() => Finish();

        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;

        public virtual bool OnPrepareOptionsMenu(IMenu menu) => true;

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }

        public virtual void OnAttachedToWindow() { }

        // The device drives the life cycle through these, in the platform's order.
        internal virtual void PerformCreate(Bundle state) => OnCreate(state);
        internal virtual void PerformPostCreate() => OnPostCreate(null);
        internal virtual void PerformStart() => OnStart();
        internal virtual void PerformRestart() => OnRestart();
        internal virtual void PerformResume() { OnResume(); OnPostResume(); }
        internal virtual void PerformPause() => OnPause();
        internal virtual void PerformStop() => OnStop();
        internal virtual void PerformDestroy() => OnDestroy();
        internal void PerformNewIntent(Intent intent) => OnNewIntent(intent);
        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        /// <summary>The options menu: the activity's own items, then its fragments'.</summary>
        internal virtual void PerformCreateOptionsMenu(IMenu menu)
        {
            // Both bool results are ignored, so the menu is kept even when either callback returns
            // false, whereas Android shows no menu in that case.
            OnCreateOptionsMenu(menu);
            OnPrepareOptionsMenu(menu);
        }

        internal virtual bool PerformOptionsItemSelected(IMenuItem item) => OnOptionsItemSelected(item);

        /// <summary>The action bar as the screen text shows it (null if none).</summary>
        internal virtual string DescribeActionBar() => null;

        /// <summary>The action bar's up button; false if the activity shows none.</summary>
        internal virtual bool NavigateUp() => false;

        /// <summary>Back handled by what the activity hosts (a fragment back stack) before the activity.</summary>
        internal virtual void PerformBackPressed() => OnBackPressed();
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
        public string RoundIcon { get; set; }
        public string Name { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public bool Exported { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public LaunchMode LaunchMode { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public string Name { get; set; }
        public bool AllowBackup { get; set; }
        public bool Debuggable { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public string Name { get; set; }
        public bool Exported { get; set; }
        public bool Enabled { get; set; } = true;
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class MetaDataAttribute : Attribute
    {
        public MetaDataAttribute(string name) { Name = name; }
        public string Name { get; }
        public string Value { get; set; }
        public string Resource { get; set; }
    }

    public class Service : ContextWrapper
    {
        public Service() { }
        protected Service(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    /// <summary>A window over the activity; shown dialogs are printed on top of the screen and a
    /// back press cancels the top one if it is cancelable.</summary>
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        readonly Window _window;
        View _content;
        bool _cancelable = true;

        public Dialog(Context context) : this(context, 0) { }

        public Dialog(Context context, int themeResId)
        {
            Context = context;
            _window = new Window(context);
        }

        public Context Context { get; }

        public Window Window => _window;

        public bool IsShowing { get; private set; }

        internal string Title { get; private set; }

        internal bool Cancelable => _cancelable;

        internal View Content => _content;

        public event EventHandler CancelEvent;

        public event EventHandler DismissEvent;

        public event EventHandler ShowEvent;

        public virtual void SetTitle(string title) => Title = title;

        public void SetContentView(View view)
        {
            _content = view;
            _window.ContentParent.RemoveAllViews();
            if (view.Parent is ViewGroup parent)
                parent.RemoveView(view);
            _window.ContentParent.AddView(view);
        }

        public void SetContentView(int layoutResID) => SetContentView(LayoutInflater.From(Context).Inflate(layoutResID, null));

        public T FindViewById<T>(int id) where T : View => _window.DecorView.FindViewById<T>(id);

        public void SetCancelable(bool flag) => _cancelable = flag;

        /// <summary>
        /// An empty body, since this device has no touch, so the setting has no effect.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel) { }

        public virtual void Show()
        {
            if (IsShowing)
                return;
            IsShowing = true;
            // OnCreate runs on every Show, unlike Android, which calls a dialog's onCreate only
            // the first time it is shown.
            OnCreate(null);
            Device.ShowDialog(this);
            OnStart();
            ShowEvent?.Invoke(this, EventArgs.Empty);
        }

        public virtual void Dismiss()
        {
            if (!IsShowing)
                return;
            IsShowing = false;
            Device.HideDialog(this);
            OnStop();
            DismissEvent?.Invoke(this, EventArgs.Empty);
            DismissListener?.Invoke();
        }

        public virtual void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            CancelListener?.Invoke();
            Dismiss();
        }

        /// <summary>
        /// Hide dismisses the dialog, raising DismissEvent and the dismiss listener, whereas
        /// Android's hide only hides the window and leaves the dialog undismissed.
        /// </summary>
        public void Hide() => Dismiss();

        internal Action CancelListener { get; set; }

        internal Action DismissListener { get; set; }

        protected virtual void OnCreate(Bundle savedInstanceState) { }

        protected virtual void OnStart() { }

        protected virtual void OnStop() { }
    }

    /// <summary>A date dialog: its date picker takes a typed date; OK reports the date to the listener.</summary>
    public class DatePickerDialog : Dialog
    {
        readonly IOnDateSetListener _listener;

        public DatePickerDialog(Context context, int themeResId, IOnDateSetListener listener, int year, int month, int dayOfMonth)
            : base(context, themeResId)
        {
            _listener = listener;
            DatePicker = new Android.Widget.DatePicker(context);
            DatePicker.UpdateDate(year, month, dayOfMonth);
            var layout = new Android.Widget.LinearLayout(context) { Orientation = Android.Widget.Orientation.Vertical };
            layout.AddView(DatePicker);
            var ok = new Android.Widget.Button(context) { Text = "OK" };
            ok.Click += (s, e) =>
            {
                _listener?.OnDateSet(DatePicker, DatePicker.Year, DatePicker.Month, DatePicker.DayOfMonth);
                Dismiss();
            };
            var cancel = new Android.Widget.Button(context) { Text = "Cancel" };
            cancel.Click += (s, e) => Cancel();
            layout.AddView(cancel);
            layout.AddView(ok);
            SetContentView(layout);
        }

        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int month, int dayOfMonth)
            : this(context, 0, listener, year, month, dayOfMonth) { }

        public Android.Widget.DatePicker DatePicker { get; }

        public interface IOnDateSetListener : IJavaObject
        {
            void OnDateSet(Android.Widget.DatePicker view, int year, int month, int dayOfMonth);
        }
    }

    public enum NotificationImportance
    {
        None = 0,
        Min = 1,
        Low = 2,
        Default = 3,
        High = 4,
        Max = 5,
    }

    public enum NotificationPriority
    {
        Min = -2,
        Low = -1,
        Default = 0,
        High = 1,
        Max = 2,
    }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
            Name = name;
            Importance = importance;
        }

        public string Id { get; }
        public string Name { get; }
        public NotificationImportance Importance { get; }
    }

    public class Notification : Java.Lang.Object
    {
        internal string ChannelId { get; set; }
        internal string Title { get; set; }
        internal string Text { get; set; }
        internal PendingIntent ContentIntent { get; set; }
        internal bool AutoCancel { get; set; }
    }

    /// <summary>The device's notification shade: notifications are printed when posted and kept by id.</summary>
    public class NotificationManager : Java.Lang.Object
    {
        internal static readonly NotificationManager Instance = new NotificationManager();
        readonly Dictionary<string, NotificationChannel> _channels = new Dictionary<string, NotificationChannel>();
        readonly Dictionary<int, Notification> _posted = new Dictionary<int, Notification>();

        public void CreateNotificationChannel(NotificationChannel channel) => _channels[channel.Id] = channel;

        public NotificationChannel GetNotificationChannel(string channelId) => _channels.TryGetValue(channelId, out var c) ? c : null;

        public void Notify(int id, Notification notification)
        {
            _posted[id] = notification;
            Device.ShowNotification(id, notification);
        }

        public void Cancel(int id) => _posted.Remove(id);

        /// <summary>
        /// Always true, unlike Android, where the user can turn off the app's notifications.
        /// </summary>
        public bool AreNotificationsEnabled() => true;

        internal Notification Get(int id) => _posted.TryGetValue(id, out var n) ? n : null;
    }

    [Flags]
    public enum PendingIntentFlags
    {
        UpdateCurrent = 134217728,
        CancelCurrent = 268435456,
        Immutable = 67108864,
        OneShot = 1073741824,
    }

    public sealed class PendingIntent : Java.Lang.Object
    {
        PendingIntent(Intent intent) { Intent = intent; }

        internal Intent Intent { get; }

        /// <summary>
        /// requestCode and flags are ignored and each call makes a new PendingIntent, whereas
        /// Android returns the existing one for a matching intent and request code and applies
        /// flags such as UpdateCurrent, CancelCurrent and OneShot.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(new Intent(intent));

        /// <summary>
        /// A broadcast pending intent is sent through Send, which starts an activity, unlike
        /// Android, where sending it delivers a broadcast.
        /// </summary>
        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(new Intent(intent));

        internal void Send() => Device.StartActivity(new Intent(Intent).AddFlags(ActivityFlags.NewTask), null, -1);
    }
}
