// Stand-in for Plugin.CurrentActivity (CrossCurrentActivity.Current.Activity), written from the
// Android app's callers: the app's activity lifecycle callbacks set the activity on top, and code
// without an activity of its own reads it.
using System;
using Android.App;

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        /// <summary>The activity last created, started or resumed.</summary>
        Activity Activity { get; set; }

        /// <summary>Raised when Activity is set to another activity.</summary>
        event EventHandler<ActivityEventArgs> ActivityStateChanged;
    }

    public class ActivityEventArgs : EventArgs
    {
        public ActivityEventArgs(Activity activity)
        {
            Activity = activity;
        }

        public Activity Activity { get; }
    }

    public static class CrossCurrentActivity
    {
        private static readonly Lazy<ICurrentActivity> Implementation = new Lazy<ICurrentActivity>(() => new CurrentActivityImplementation());

        public static ICurrentActivity Current => Implementation.Value;
    }

    internal sealed class CurrentActivityImplementation : ICurrentActivity
    {
        private WeakReference<Activity> _activity;

        public event EventHandler<ActivityEventArgs> ActivityStateChanged;

        public Activity Activity
        {
            get => _activity != null && _activity.TryGetTarget(out var activity) ? activity : null;
            set
            {
                var changed = !ReferenceEquals(Activity, value);
                _activity = value == null ? null : new WeakReference<Activity>(value);
                if (changed)
                    ActivityStateChanged?.Invoke(this, new ActivityEventArgs(value));
            }
        }
    }
}
