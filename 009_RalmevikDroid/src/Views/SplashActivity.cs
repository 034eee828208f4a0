/*
 * Launcher entry point that reads the incoming intent and either lets the app start or only
 * records a deep link and finishes. OnCreate and OnNewIntent both store a URL-decoded lesl link in
 * Settings.DeepLinkUrl. A reminder notification of TYPE 0 on a cold launch stores a fixed
 * test-water link instead. Reminder taps are reported to analytics as launch, background or
 * foreground. When the app's task already exists, several branches call Finish so the existing
 * task is shown instead of a second start.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Util;
using AndroidX.AppCompat.View.Menu;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.ViewModels;
using Ralmevik.Droid.Base;
using Ralmevik.Droid.Tools;
using MvvmCross;
using MvvmCross.Platforms.Android.Views;
using Xamarin.Essentials;

namespace Ralmevik.Droid.Views
{
    /// <summary>
    /// NoHistory keeps this activity off the back stack, SingleTask sends later intents for a
    /// running instance to OnNewIntent, and the filter below lets lesl: links open the app from a
    /// browser.
    /// </summary>
    [Activity(
        Theme = "@style/SplashTheme",
        MainLauncher = true,
        NoHistory = true,
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize,
        ScreenOrientation = ScreenOrientation.Portrait,
        LaunchMode = LaunchMode.SingleTask,
        Icon = "@drawable/ic_launcher",
        RoundIcon = "@mipmap/ic_launcher")]
    [MetaData("com.urbanairship.push.iam.EXCLUDE_FROM_AUTO_SHOW", Value = "true")]
    [IntentFilter(new string[] { Android.Content.Intent.ActionView },
      DataScheme = "lesl",
      Categories = new string[] { Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable })]
    public class SplashActivity : MvxSplashScreenActivity
    {
        // MvxSplashScreenActivity shows activity_launch while the app sets up.
        public SplashActivity()
            : base(Resource.Layout.activity_launch)
        {
        }

        protected override void OnCreate(Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);

            System.Console.WriteLine("OnCreate SplashActivity");

            // A launcher MAIN intent that is not the task root means the app is already running,
            // for example when the icon is tapped again; finishing brings back the existing task.
            if (!IsTaskRoot
             && Intent.HasCategory(Intent.CategoryLauncher)
             && Intent.Action != null && Intent.Action.Equals(Intent.ActionMain))
            {
                Finish();
                return;
            }

            Intent intent = Intent;

            // A TYPE extra marks an intent that came from a reminder notification.
            if (intent.Extras?.ContainsKey("TYPE") ?? false)
            {
                System.Console.WriteLine("OnCreate SplashActivity - Detected Reminder Notification");

                // The link is stored only on a cold launch: this activity is the task root and the
                // intent has NewTask. Types other than 0 store nothing.
                if (IsTaskRoot && intent.Flags.HasFlag(ActivityFlags.NewTask))
                {
                    System.Console.WriteLine("OnCreate SplashActivity - App Launch Detected");

                    var type = intent.Extras.GetInt("TYPE");

                    System.Console.WriteLine($"OnCreate SplashActivity - Reminder Notification Type: {type}");

                    switch (type)
                    {
                        case 0:

                            Core.Tools.Helpers.Settings.DeepLinkUrl = "lesl://testwater";
                            System.Console.WriteLine($"OnCreate SplashActivity - Test Water Reminder Notification Detected, Settings DeepLink");

                            break;
                    }
                }
            }

            // Runs before any of the early Finish calls below, so a reminder tap is reported even
            // when this activity closes right away.
            TrySendAnalyticsReminderEvent(intent);

            // The app's task was already running and has been brought forward. Only links
            // containing "watertest/" are kept, then the activity finishes and the existing
            // screens stay.
            if (intent.Flags.HasFlag(ActivityFlags.BroughtToFront))
            {
                if (intent != null && intent.Data != null && intent.Data.Scheme == "lesl" && intent.DataString != null)
                {
                    if (intent.DataString.IndexOf("watertest/") >= 0)
                    {
                        Core.Tools.Helpers.Settings.DeepLinkUrl = System.Net.WebUtility.UrlDecode(intent.DataString);
                    }
                }

                Finish();

                return;
            }
            else
            {
                Log.Debug("Ralmevik", $"SplashActivity - OnCreate Intent Data String {Intent?.DataString}");

                // On this path any data URI is stored, whatever its scheme.
                if (intent.Data != null)
                {
                    var url = System.Net.WebUtility.UrlDecode(intent.DataString);
                    Log.Debug("Ralmevik", $"SplashActivity - Intent Url {url}");

                    Core.Tools.Helpers.Settings.DeepLinkUrl = url;

                    // A lesl view intent that is not the task root and has NewTask is finished
                    // here; its link was already stored above.
                    if (!IsTaskRoot && intent != null && intent.Action != null && intent.Action.Equals(Intent.ActionView) && intent.Data.Scheme == "lesl" && intent.Flags.HasFlag(ActivityFlags.NewTask))
                    {
                        Finish();
                    }
                }
            }

            // A reminder tap reaching a non-root instance with NewTask has already been reported
            // to analytics, so this instance closes.
            if (!IsTaskRoot && intent.Flags.HasFlag(ActivityFlags.NewTask) && intent.Extras != null && intent.Extras.ContainsKey("TYPE"))
            {
                Finish();
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Passing 0 and 0 turns off the transition animation when this activity is left.
            OverridePendingTransition(0, 0);
        }

        // A running SingleTask instance receives later intents here. Any data URI is stored
        // decoded and reminders are reported, but there is no TYPE-to-link mapping and no Finish.
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);

            Log.Debug("Ralmevik", "SplashActivity - OnNewIntent Intent Data String " + intent?.DataString);

            if (intent == null)
            {
                return;
            }

            TrySendAnalyticsReminderEvent(intent);

            if (intent.Data != null)
            {
                var url = System.Net.WebUtility.UrlDecode(intent.DataString);
                Core.Tools.Helpers.Settings.DeepLinkUrl = url;
                Log.Debug("Ralmevik", "SplashActivity - OnNewIntent Url " + url);
            }
        }

        // The first matching check wins: a root instance with NewTask is "launch", else
        // BroughtToFront is "background", else "foreground". An intent with NewTask on the task
        // root counts as "launch" even if BroughtToFront is also set.
        private void TrySendAnalyticsReminderEvent(Intent intent)
        {
            if (intent.Extras != null && intent.Extras.ContainsKey("TYPE"))
            {
                string state;

                if (IsTaskRoot && intent.Flags.HasFlag(ActivityFlags.NewTask))
                {
                    state = "launch";
                }
                else if (intent.Flags.HasFlag(ActivityFlags.BroughtToFront))
                {
                    state = "background";
                }
                else
                {
                    state = "foreground";
                }
                // If no IAnalyticsService is registered, the event is skipped without error.
                if(Mvx.IoCProvider.TryResolve(out IAnalyticsService analytics))
                {
                    Core.Tools.Helpers.AnalyticsHelper.Send(Core.Tools.Helpers.AnalyticsHelper.SetParameter(Core.Tools.Helpers.AnalyticsHelper.Create(analytics, Core.Tools.Helpers.AnalyticsHelper.ReminderNotificationReceived), "state", state));
                }
            }
        }

        // Back is ignored on the splash screen.
        public override void OnBackPressed()
        {
            // Do nothing
        }
    }
}
