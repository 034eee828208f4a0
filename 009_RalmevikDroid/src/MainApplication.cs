/*
 * Runs app-wide startup and tracks the app's lifecycle. OnCreate starts Shiny before MvvmCross
 * setup, then attaches crash reporting, Firebase and Urban Airship, and creates the reminder
 * notification channel. Activity lifecycle callbacks keep CrossCurrentActivity pointing at the
 * most recently created, started or resumed activity. A process lifecycle observer publishes a
 * foreground or background message on the MvvmCross message hub.
 */
using System;
using System.Diagnostics;
using System.Reactive.Linq;
using Acr.UserDialogs;
using Android.App;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Lifecycle;
using Firebase;
using Java.Interop;
using Ralmevik.Core;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Messages;
using Ralmevik.Core.ViewModels;
using Ralmevik.Droid.Services;
using Ralmevik.Shared;
using Mindscape.Raygun4Net;
using MvvmCross;
using MvvmCross.Exceptions;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Logging;
using MvvmCross.Plugin.Messenger;
using Plugin.CurrentActivity;
using Shiny;
using Xamarin.Essentials;
using UrbanAirship;
using Activity = Android.App.Activity;
using Logger = Ralmevik.Shared.Logger;

namespace Ralmevik.Droid
{
    [Application]
    public class MainApplication : MvxAndroidApplication<Setup, Core.App>, Application.IActivityLifecycleCallbacks, ILifecycleObserver
    {
        public MainApplication(IntPtr handle, JniHandleOwnership transer)
        : base(handle, transer)
        {
        }

        public override void OnCreate()
        {
            // The Shiny hook runs before base.OnCreate, so it is in place before MvvmCross setup
            // starts.
            AndroidHooks.ShinyOnCreate(this, new ShinyStartup());
            
            base.OnCreate();
            RaygunClient.Attach(AppConfig.Environment.DROIDRaygunAPIKey);
            // Registering this instance is what routes the OnActivity methods below here.
            RegisterActivityLifecycleCallbacks(this);

            FirebaseApp.InitializeApp(this);
            Autopilot.AutomaticTakeOff(this);
            
            // ProcessLifecycleOwner reports start and stop for the whole app rather than for each
            // activity. Those events reach Stopped and Started.
            ProcessLifecycleOwner.Get().Lifecycle.AddObserver(this);
            Acr.UserDialogs.PromptConfig.DefaultAndroidStyleId = Resource.Style.DefaultPromptStyle;
            SetupLocalNotifications();
        }

        public override void OnTerminate()
        {
            base.OnTerminate();
            UnregisterActivityLifecycleCallbacks(this);
        }

        #region Activity Lifecyle

        /// <summary>
        /// The current activity is updated on create, start and resume, and is left unchanged on
        /// pause, stop and destroy. Other code, such as the map initializer, reads it later.
        /// </summary>
        public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
        {
            CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivityStarted(Activity activity)
        {
            CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivityResumed(Activity activity)
        {
            CrossCurrentActivity.Current.Activity = activity;
        }

        public void OnActivitySaveInstanceState(Activity activity, Bundle outState) { }

        public void OnActivityPaused(Activity activity) { }

        public void OnActivityStopped(Activity activity) { }

        public void OnActivityDestroyed(Activity activity) { }

        #endregion

        #region Local Notifications Setup

        /// <summary>
        /// The boot receiver setup runs on every API level. The notification channel is created
        /// only on API 26 and later, because NotificationChannel does not exist on earlier
        /// versions.
        /// </summary>
        private void SetupLocalNotifications()
        {
            NotificationReminderManager.EnableBootReceiver(this);

            if((int)Build.VERSION.SdkInt < 26 /* Build.VERSION_CODES.O */)
            {
                return;
            }

            // The id must equal AlarmNotificationReceiver.CHANNEL_ID, or reminder notifications
            // post to a channel that does not exist.
            const string _remindersChannelId = "Reminders";
            var remindersChannel = new NotificationChannel(_remindersChannelId, Strings.Maintenance_Reminders, NotificationImportance.Max);

            var notificationManager = (NotificationManager)GetSystemService(NotificationService);
            notificationManager.CreateNotificationChannel(remindersChannel);
        }

        #endregion

        /// <summary>
        /// Export makes the method visible to Java, which is needed for the lifecycle library to
        /// call the handler marked with the event annotation.
        /// </summary>
        [Export]
        [Lifecycle.Event.OnStop]
        public void Stopped()
        {
            Logger.Instance.Debug("MainApplication","Application entered background state");
            // TryResolve keeps this from throwing if the message hub is not registered yet, and
            // the message is simply skipped.
            if(Mvx.IoCProvider.TryResolve(out IMessageHub hub))
            {
                hub.Publish(new ApplicationStateChangedMessage(this,AppState.Background));
            }
        }

        [Export]
        [Lifecycle.Event.OnStart]
        public void Started()
        {
            Logger.Instance.Debug("MainApplication","Application entered foreground state");
            if(Mvx.IoCProvider.TryResolve(out IMessageHub hub))
            {
                hub.Publish(new ApplicationStateChangedMessage(this,AppState.Foreground));
            }
        }
    }
}
