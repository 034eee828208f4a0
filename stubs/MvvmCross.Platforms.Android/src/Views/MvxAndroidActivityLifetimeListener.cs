// Stand-in for MvvmCross.Platforms.Android.Views (the activity lifetime listener and the current
// top activity), written from the Android app's callers: the presenter reads the current
// activity and hears each activity's life-cycle changes.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;

namespace MvvmCross.Platforms.Android.Views
{
    /// <summary>
    /// Follows activity life cycles through Android's Application.IActivityLifecycleCallbacks, with
    /// one shared Instance. Each callback goes to Raise, which under a lock adds the activity on
    /// create, makes it the top on create, start or resume, and on destroy removes it, moving the
    /// top to the most recently created remaining activity that is not finishing, or null.
    /// ActivityChanged is then raised outside the lock, and Activities returns a copy.
    /// </summary>
    public enum MvxActivityState
    {
        OnCreate,
        OnStart,
        OnRestart,
        OnResume,
        OnPause,
        OnStop,
        OnDestroy,
        OnSaveInstanceState,
        OnNewIntent,
    }

    public class MvxActivityEventArgs : EventArgs
    {
        public MvxActivityEventArgs(Activity activity, MvxActivityState activityState, Bundle extras = null)
        {
            Activity = activity;
            ActivityState = activityState;
            Extras = extras;
        }

        public Activity Activity { get; }

        public MvxActivityState ActivityState { get; }

        public Bundle Extras { get; }
    }

    public interface IMvxAndroidCurrentTopActivity
    {
        Activity Activity { get; }
    }

    public interface IMvxAndroidActivityLifetimeListener
    {
        event EventHandler<MvxActivityEventArgs> ActivityChanged;

        /// <summary>The activities created and not yet destroyed, oldest first.</summary>
        IReadOnlyList<Activity> Activities { get; }
    }

    /// <summary>
    /// Hears every activity's life cycle (the application registers it as its activity lifecycle
    /// callbacks): keeps the live activities, the one on top (the last created, started or resumed
    /// that is still alive), and raises ActivityChanged for each step.
    /// </summary>
    public sealed class MvxAndroidActivityLifetimeListener : Java.Lang.Object, Application.IActivityLifecycleCallbacks,
        IMvxAndroidActivityLifetimeListener, IMvxAndroidCurrentTopActivity
    {
        public static MvxAndroidActivityLifetimeListener Instance { get; } = new MvxAndroidActivityLifetimeListener();

        private readonly object _lock = new object();
        private readonly List<Activity> _activities = new List<Activity>();
        private Activity _top;

        private MvxAndroidActivityLifetimeListener()
        {
        }

        public event EventHandler<MvxActivityEventArgs> ActivityChanged;

        public Activity Activity
        {
            get
            {
                lock (_lock)
                    return _top;
            }
        }

        public IReadOnlyList<Activity> Activities
        {
            get
            {
                lock (_lock)
                    return _activities.ToList();
            }
        }

        private void Raise(Activity activity, MvxActivityState state, Bundle extras = null)
        {
            lock (_lock)
            {
                switch (state)
                {
                    case MvxActivityState.OnCreate:
                        if (!_activities.Contains(activity))
                            _activities.Add(activity);
                        _top = activity;
                        break;
                    case MvxActivityState.OnStart:
                    case MvxActivityState.OnResume:
                        _top = activity;
                        break;
                    case MvxActivityState.OnDestroy:
                        _activities.Remove(activity);
                        if (ReferenceEquals(_top, activity))
                            _top = _activities.LastOrDefault(a => !a.IsFinishing);
                        break;
                }
            }
            ActivityChanged?.Invoke(this, new MvxActivityEventArgs(activity, state, extras));
        }

        public void OnActivityCreated(Activity activity, Bundle savedInstanceState) => Raise(activity, MvxActivityState.OnCreate, savedInstanceState);

        public void OnActivityStarted(Activity activity) => Raise(activity, MvxActivityState.OnStart);

        public void OnActivityResumed(Activity activity) => Raise(activity, MvxActivityState.OnResume);

        public void OnActivityPaused(Activity activity) => Raise(activity, MvxActivityState.OnPause);

        public void OnActivityStopped(Activity activity) => Raise(activity, MvxActivityState.OnStop);

        public void OnActivitySaveInstanceState(Activity activity, Bundle outState) => Raise(activity, MvxActivityState.OnSaveInstanceState, outState);

        public void OnActivityDestroyed(Activity activity) => Raise(activity, MvxActivityState.OnDestroy);
    }
}
