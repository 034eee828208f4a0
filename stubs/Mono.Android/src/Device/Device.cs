// The Android device stand-in's runtime: the main (UI) loop with its synchronization context,
// the activity task stack and its life-cycle calls in the platform's order, shown dialogs and
// notifications, keyboard focus, and the process life-cycle owner's start/stop. The launcher
// (stubs/Android.Launcher) starts it with Device.Run; the screen is printed by Screen and input
// lines are taken by Screen.Execute.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public static class Device
    {
        static readonly BlockingCollection<Action> _queue = new BlockingCollection<Action>();
        static readonly List<Activity> _tasks = new List<Activity>();
        static readonly List<Dialog> _dialogs = new List<Dialog>();
        static Thread _mainThread;
        static int _startedCount;
        static volatile bool _dirty = true;
        static int _exitCode = -1;

        /// <summary>The app's package name (from its manifest).</summary>
        public static string PackageName { get; set; } = "com.example.app";

        public static Application Application { get; private set; }

        /// <summary>The app's assembly, where its Resource class and layout XML are.</summary>
        public static Assembly AppAssembly
        {
            get => ResourceTable.AppAssembly;
            set => ResourceTable.AppAssembly = value;
        }

        internal static List<Application.IActivityLifecycleCallbacks> LifecycleCallbacks { get; } = new List<Application.IActivityLifecycleCallbacks>();

        internal static readonly List<object> LifecycleObservers = new List<object>();

        /// <summary>The device's folder: $RALMEVIK_DEVICE_DIR, else <local app data>/Ralmevik.Device.</summary>
        public static string DeviceDir
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("RALMEVIK_DEVICE_DIR");
                return string.IsNullOrEmpty(dir)
                    ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Ralmevik.Device")
                    : dir;
            }
        }

        internal static string FilesDir => Path.Combine(DeviceDir, "files");

        public static bool IsMainThread => Thread.CurrentThread == _mainThread;

        /// <summary>The activities of the task, bottom first.</summary>
        public static IReadOnlyList<Activity> Activities => _tasks;

        public static Activity TopActivity => _tasks.LastOrDefault(a => !a.IsFinishing);

        internal static IReadOnlyList<Dialog> Dialogs => _dialogs;

        internal static View FocusedView { get; private set; }

        /// <summary>Runs the app: makes the main thread, creates the application (its (IntPtr,
        /// JniHandleOwnership) constructor), calls OnCreate, starts the launcher activity, then
        /// serves the main loop, printing the screen when it changes, until the task is empty.
        /// Each input line goes to <paramref name="lineFilter"/> first (a dialog waiting for an
        /// answer); lines it does not take are device commands (see Screen).</summary>
        public static int Run(Type applicationType, Type launcherActivity, Func<string, bool> lineFilter, TextReader input = null, TextWriter output = null)
        {
            _mainThread = Thread.CurrentThread;
            Screen.Output = output ?? Console.Out;
            var context = new MainLoopContext();
            SynchronizationContext.SetSynchronizationContext(context);
            Post(() =>
            {
                var ctor = applicationType.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance,
                    null, new[] { typeof(IntPtr), typeof(Android.Runtime.JniHandleOwnership) }, null);
                Application = ctor != null
                    ? (Application)ctor.Invoke(new object[] { IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer })
                    : (Application)Activator.CreateInstance(applicationType);
                Application.OnCreate();
                var launch = new Intent(Application, launcherActivity).SetAction(Intent.ActionMain).AddCategory(Intent.CategoryLauncher)
                    .AddFlags(ActivityFlags.NewTask);
                StartActivity(launch, null, -1);
            });
            var reader = new Thread(() =>
            {
                var source = input ?? Console.In;
                string line;
                while ((line = source.ReadLine()) != null)
                {
                    var text = line;
                    // A line is taken once the screen has settled, as a user reads before tapping.
                    WaitForIdle(IdleMillis);
                    if (lineFilter != null && lineFilter(text))
                        continue;
                    Post(() => Screen.Execute(text));
                }
                // With no more input the app runs until it has settled, then the device is put away.
                WaitForIdle(EndIdleMillis);
                Post(() => Exit("input closed"));
            }) { IsBackground = true, Name = "stdin" };
            reader.Start();
            Loop();
            return _exitCode < 0 ? 0 : _exitCode;
        }

        const int IdleMillis = 400;
        const int EndIdleMillis = 3000;
        static long _lastWork = Environment.TickCount64;

        static void WaitForIdle(int millis)
        {
            while (_exitCode < 0 && (_queue.Count > 0 || _dirty || Environment.TickCount64 - Interlocked.Read(ref _lastWork) < millis))
                Thread.Sleep(50);
        }

        static void Loop()
        {
            while (_exitCode < 0)
            {
                if (_queue.Count > 0)
                    Interlocked.Exchange(ref _lastWork, Environment.TickCount64);
                if (!_queue.TryTake(out var action, 150))
                {
                    if (_dirty)
                    {
                        // What is shown is drawn first, as a device draws before it is seen; what
                        // drawing invalidates is already on this frame.
                        try
                        {
                            Screen.DrawShown();
                        }
                        catch (Exception e)
                        {
                            Crash(e);
                        }
                        _dirty = false;
                        Screen.PrintIfChanged();
                    }
                    continue;
                }
                Interlocked.Exchange(ref _lastWork, Environment.TickCount64);
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    Crash(e);
                }
            }
        }

        /// <summary>
        /// An uncaught exception on the main loop is printed here and the loop keeps serving,
        /// unlike Android, where an uncaught exception on the main thread ends the process.
        /// </summary>
        static void Crash(Exception e)
        {
            Android.Util.Log.Error("AndroidRuntime", "FATAL EXCEPTION: main " + e);
            Screen.Output.WriteLine($"!! {e.GetType().Name}: {e.Message}");
            Screen.Output.WriteLine(e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
            Invalidate();
        }

        public static void Post(Action action) => _queue.Add(action);

        public static void PostDelayed(Action action, long delayMillis)
        {
            if (delayMillis <= 0)
            {
                Post(action);
                return;
            }
            Timer timer = null;
            timer = new Timer(_ =>
            {
                timer.Dispose();
                Post(action);
            }, null, delayMillis, Timeout.Infinite);
        }

        /// <summary>Marks the screen as changed; it is printed when the main loop is next idle.</summary>
        public static void Invalidate() => _dirty = true;

        public static void Exit(string reason)
        {
            Screen.Output.WriteLine($"(app closed: {reason})");
            Screen.Output.Flush();
            _exitCode = 0;
        }

        internal static Java.Lang.Object GetSystemService(string name, Context context)
        {
            switch (name)
            {
                case Context.InputMethodService: return new Android.Views.InputMethods.InputMethodManager();
                case Context.LocationService: return new Android.Locations.LocationManager();
                case Context.NotificationService: return NotificationManager.Instance;
                case Context.LayoutInflaterService: return LayoutInflater.From(context);
                // Names other than these four give null here, unlike Android, whose
                // getSystemService also returns managers for services such as clipboard and
                // connectivity.
                default: return null;
            }
        }

        internal static bool IsTaskRoot(Activity activity) => _tasks.FirstOrDefault(a => !a.IsFinishing) == activity;

        static ActivityAttribute AttributeOf(Type type) => type.GetCustomAttribute<ActivityAttribute>();

        /// <summary>Starts the activity an explicit intent names (creating it and running its life
        /// cycle on top of the task); an implicit intent goes to the app's activity whose intent
        /// filter takes its action and data scheme, else to another app, which the text device
        /// only reports.</summary>
        internal static void StartActivity(Intent intent, Activity from, int requestCode)
        {
            // As on the platform, the activity is launched after the caller's current work is done.
            Post(() => StartActivityNow(intent, from, requestCode));
        }

        static void StartActivityNow(Intent intent, Activity from, int requestCode)
        {
            intent.Component ??= AppAssembly?.GetTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t)
                && t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action) && f.DataScheme != null && f.DataScheme == intent.Data?.Scheme));
            if (intent.Component == null)
            {
                OpenOutside(intent);
                return;
            }
            var type = intent.Component;
            var attribute = AttributeOf(type);
            var top = TopActivity;
            var launchMode = attribute?.LaunchMode ?? Android.Content.PM.LaunchMode.Multiple;
            if (intent.Flags.HasFlag(ActivityFlags.ClearTask) && intent.Flags.HasFlag(ActivityFlags.NewTask))
            {
                foreach (var a in _tasks.Where(a => !a.IsFinishing).ToList())
                    a.IsFinishing = true;
            }
            var existing = _tasks.LastOrDefault(a => !a.IsFinishing && a.GetType() == type);
            // ClearTop on a standard-mode activity without the SingleTop flag hands the intent to
            // the existing instance here. Android instead finishes that instance and creates a new
            // one. SingleInstance mode is handled like Multiple here, while Android keeps one
            // instance of such an activity.
            if (existing != null && (launchMode == Android.Content.PM.LaunchMode.SingleTask || intent.Flags.HasFlag(ActivityFlags.ClearTop)
                || (launchMode == Android.Content.PM.LaunchMode.SingleTop || intent.Flags.HasFlag(ActivityFlags.SingleTop)) && existing == top))
            {
                // The existing instance comes to the front and receives the intent.
                foreach (var above in _tasks.SkipWhile(a => a != existing).Skip(1).Where(a => !a.IsFinishing).ToList())
                    above.IsFinishing = true;
                if (existing != top && top != null && top.LifecycleState == 3)
                    Pause(top);
                existing.PerformNewIntent(new Intent(intent).AddFlags(existing == top ? 0 : ActivityFlags.BroughtToFront));
                Resume(existing);
                ReapFinished();
                Invalidate();
                return;
            }

            if (top != null && top.LifecycleState == 3)
                Pause(top);
            Activity activity;
            try
            {
                activity = (Activity)Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException ?? e;
            }
            activity.Intent = intent;
            activity.RequestCode = requestCode;
            activity.Caller = requestCode >= 0 ? from : null;
            _tasks.Add(activity);
            activity.Window.DecorView.DispatchAttached();
            // Saved state is always null here, unlike Android, which passes the saved bundle when
            // it recreates an activity.
            activity.PerformCreate(null);
            activity.LifecycleState = 1;
            foreach (var c in LifecycleCallbacks.ToArray())
                c.OnActivityCreated(activity, null);
            if (activity.IsFinishing)
            {
                ReapFinished();
                return;
            }
            // onPostCreate runs here before onStart, because Resume starts the activity. Android
            // calls onStart first and onPostCreate after it, before onResume.
            activity.PerformPostCreate();
            Resume(activity);
            // The activity now covered stops (a finishing one is ended below).
            if (top != null && top != activity && !top.IsFinishing)
                Stop(top);
            // A NoHistory activity leaves the task once another activity is shown over it.
            if (top != null && top != activity && !top.IsFinishing && (AttributeOf(top.GetType())?.NoHistory ?? false))
                top.IsFinishing = true;
            ReapFinished();
            Invalidate();
        }

        static void OpenOutside(Intent intent)
        {
            var target = intent.Action == Intent.ActionChooser ? intent.InnerIntent ?? intent : intent;
            if (target.HasCategory(Intent.CategoryHome))
            {
                // The home screen comes up over the app: its activity is paused and stopped.
                var top = TopActivity;
                Screen.Output.WriteLine("(home screen: the app goes to the background; type 'back' to return)");
                if (top != null)
                {
                    if (top.LifecycleState == 3)
                        Pause(top);
                    Stop(top);
                    Screen.InBackground = true;
                }
                return;
            }
            Screen.Output.WriteLine($"(opens outside the app: {target.Action} {target.DataString})");
        }

        /// <summary>Brings the app back from the home screen.</summary>
        internal static void ReturnFromBackground()
        {
            Screen.InBackground = false;
            var top = TopActivity;
            if (top != null)
            {
                top.PerformRestart();
                Resume(top);
            }
        }

        internal static void FinishActivity(Activity activity)
        {
            if (!IsMainThread)
            {
                Post(() => FinishActivity(activity));
                return;
            }
            if (activity.IsFinishing && !_tasks.Contains(activity))
                return;
            activity.IsFinishing = true;
            Post(ReapFinished);
        }

        /// <summary>Ends the finished activities: the top one is paused first, the one below comes
        /// back (restart, start, resume), then the finished ones stop and are destroyed.</summary>
        static void ReapFinished()
        {
            var finished = _tasks.Where(a => a.IsFinishing).ToList();
            if (finished.Count == 0)
                return;
            foreach (var a in finished.Where(a => a.LifecycleState == 3))
                Pause(a);
            var next = TopActivity;
            var caller = finished.LastOrDefault(a => a.RequestCode >= 0 && a.Caller != null);
            if (next != null && caller != null && caller.Caller == next)
                next.PerformActivityResult(caller.RequestCode, caller.ResultCode, caller.ResultData);
            if (next != null && next.LifecycleState < 3 && !Screen.InBackground)
            {
                if (next.LifecycleState == 1 && _startedOnce.Contains(next))
                    next.PerformRestart();
                Resume(next);
            }
            foreach (var a in finished)
            {
                if (a.LifecycleState >= 2)
                    Stop(a);
                a.PerformDestroy();
                a.IsDestroyed = true;
                a.LifecycleState = 0;
                foreach (var c in LifecycleCallbacks.ToArray())
                    c.OnActivityDestroyed(a);
                a.Window.DecorView.DispatchDetached();
                _tasks.Remove(a);
                _startedOnce.Remove(a);
                foreach (var d in _dialogs.Where(d => d.Context == a).ToList())
                    _dialogs.Remove(d);
            }
            Invalidate();
            // Finishing the last activity ends the run here, unlike Android, where the process can
            // live on after its last activity is destroyed.
            if (_tasks.Count == 0)
                Exit("last activity finished");
        }

        static readonly HashSet<Activity> _startedOnce = new HashSet<Activity>();

        static void Resume(Activity activity)
        {
            if (activity.LifecycleState < 2)
            {
                activity.PerformStart();
                activity.LifecycleState = 2;
                _startedOnce.Add(activity);
                foreach (var c in LifecycleCallbacks.ToArray())
                    c.OnActivityStarted(activity);
                if (_startedCount++ == 0)
                    DispatchProcessLifecycle(typeof(AndroidX.Lifecycle.Lifecycle.Event.OnStartAttribute));
            }
            if (activity.LifecycleState < 3)
            {
                activity.PerformResume();
                activity.LifecycleState = 3;
                foreach (var c in LifecycleCallbacks.ToArray())
                    c.OnActivityResumed(activity);
                CreateOptionsMenu(activity);
            }
        }

        static void Pause(Activity activity)
        {
            activity.PerformPause();
            activity.LifecycleState = 2;
            foreach (var c in LifecycleCallbacks.ToArray())
                c.OnActivityPaused(activity);
        }

        static void Stop(Activity activity)
        {
            if (activity.LifecycleState < 2)
                return;
            activity.PerformStop();
            activity.LifecycleState = 1;
            foreach (var c in LifecycleCallbacks.ToArray())
                c.OnActivityStopped(activity);
            // OnStop goes out as soon as the last started activity stops, unlike androidx's
            // ProcessLifecycleOwner, which delays it by 700 ms. Only OnStart and OnStop are
            // dispatched here; OnCreate, OnResume and OnPause never are.
            if (--_startedCount == 0)
                DispatchProcessLifecycle(typeof(AndroidX.Lifecycle.Lifecycle.Event.OnStopAttribute));
        }

        /// <summary>Calls the process life-cycle observers' methods marked with the event's attribute.</summary>
        static void DispatchProcessLifecycle(Type eventAttribute)
        {
            foreach (var observer in LifecycleObservers.ToArray())
                foreach (var method in observer.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
                    if (method.GetCustomAttribute(eventAttribute) != null && method.GetParameters().Length == 0)
                        Post(() => method.Invoke(observer, null));
        }

        internal static void CreateOptionsMenu(Activity activity)
        {
            if (activity.IsFinishing || activity.IsDestroyed)
                return;
            var menu = new Menu();
            activity.SetOptionsMenu(menu);
            activity.PerformCreateOptionsMenu(menu);
            Invalidate();
        }

        internal static void SendBroadcast(Context context, Intent intent)
        {
            // Only an intent naming a BroadcastReceiver type reaches a receiver here; any other
            // intent is dropped. Android also delivers by action to receivers registered for it.
            if (intent.Component == null || !typeof(BroadcastReceiver).IsAssignableFrom(intent.Component))
                return;
            var receiver = (BroadcastReceiver)Activator.CreateInstance(intent.Component);
            Post(() => receiver.OnReceive(context, intent));
        }

        internal static void ShowDialog(Dialog dialog)
        {
            _dialogs.Remove(dialog);
            _dialogs.Add(dialog);
            dialog.Window.DecorView.DispatchAttached();
            Invalidate();
        }

        internal static void HideDialog(Dialog dialog)
        {
            _dialogs.Remove(dialog);
            dialog.Window.DecorView.DispatchDetached();
            Invalidate();
        }

        internal static void ShowNotification(int id, Notification notification)
        {
            Screen.Output.WriteLine($"(notification {id}: {notification.Title} - {notification.Text}; type 'open notification {id}')");
        }

        internal static void ShowToast(string text) => Screen.Output.WriteLine($"(toast: {text})");

        internal static void MoveFocus(View view)
        {
            var old = FocusedView;
            if (old == view)
                return;
            FocusedView = view;
            old?.SetFocused(false);
            view?.SetFocused(true);
            Invalidate();
        }

        /// <summary>Keeps async continuations of the main thread on the main loop.</summary>
        sealed class MainLoopContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => Device.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (IsMainThread)
                {
                    d(state);
                    return;
                }
                using var done = new ManualResetEventSlim();
                Exception error = null;
                Device.Post(() =>
                {
                    try { d(state); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                });
                done.Wait();
                if (error != null)
                    throw error;
            }

            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
