/*
 * Android implementation of the app's platform service. Most actions use the top activity from
 * CrossCurrentActivity: it starts settings, map, store and browser intents, reads notification
 * permission and changes window brightness. Map navigation tries a chooser first and only then
 * asks the user about Google Maps, through confirm dialogs. The store-review prompt keeps the
 * pending dialog in _promptTask so that overlapping calls share one dialog. Reminder scheduling
 * goes straight to NotificationReminderManager. The geolocation check asks LocationManager about
 * every provider it reports.
 */
using System;
using Android.App;
using Android.Net;
using Android.Content;
using Android.Content.PM;
using System.Threading.Tasks;
using Plugin.CurrentActivity;
using Acr.UserDialogs;
using Android.Views;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Shared;
using Ralmevik.Core.Tools.Helpers;
using Xamarin.Essentials;
using AndroidX.Core.App;
using Ralmevik.Core.Tools.Enums;
using System.Linq;

namespace Ralmevik.Droid.Services
{
    public class PlatformService : IPlatformService
    {

        /// <summary>
        /// Runs once, before the type is first used, so every alert and confirm dialog shown
        /// through UserDialogs afterwards gets the app's UserDialogsAlert style by default.
        /// </summary>
        static PlatformService()
        {
            AlertConfig.DefaultAndroidStyleId = Resource.Style.UserDialogsAlert;
            ConfirmConfig.DefaultAndroidStyleId = Resource.Style.UserDialogsAlert;
        }

        /// <summary>
        /// Works synchronously and wraps the answer in a completed task. The result is Authorized
        /// only when NotificationManagerCompat reports notifications enabled. A disabled state, or
        /// any exception (which is logged), gives Denied.
        /// </summary>
        public Task<NotificationStatus> GetNotificationStatusAsync()
        {
            var topActivity = CrossCurrentActivity.Current.Activity;

            try
            {
                var notificationManagerCompat = NotificationManagerCompat.From(topActivity);
                if (notificationManagerCompat.AreNotificationsEnabled())
                    return Task.FromResult(NotificationStatus.Authorized);
            }
            catch (Exception ex)
            {
                Logger.Instance.Error(ex);
            }

            return Task.FromResult(NotificationStatus.Denied);
        }

        /// <summary>
        /// LocationServices opens the system location-source screen and OperatingSystem opens the
        /// main settings screen, both started from the top activity. ApplicationSettings, and any
        /// other value, open this app's settings page through Xamarin.Essentials. Failures are
        /// logged and not rethrown.
        /// </summary>
        public void OpenSettings(PlatformSettingSection settingSection)
        {
            try
            {
                switch (settingSection)
                {
                    case PlatformSettingSection.LocationServices:
                        var intent = new Intent();
                        intent.SetAction(Android.Provider.Settings.ActionLocationSourceSettings);
                        CrossCurrentActivity.Current.Activity.StartActivity(intent);
                        break;
                    case PlatformSettingSection.ApplicationSettings:

                        AppInfo.ShowSettingsUI();
                        break;
                    case PlatformSettingSection.OperatingSystem:
                        var generalIntent = new Intent();
                        generalIntent.SetAction(Android.Provider.Settings.ActionSettings);
                        CrossCurrentActivity.Current.Activity.StartActivity(generalIntent);
                        break;
                    default:
                        AppInfo.ShowSettingsUI();
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Instance.Error(ex, "OpenSettings");
            }
        }

        /// <summary>
        /// ResolveActivity returns null when no installed activity can handle the intent. Checking
        /// it first keeps StartActivity from being called on an intent with no handler.
        /// </summary>
        private bool CanResolveIntent(Activity activity, Intent i) =>
            activity.PackageManager.ResolveActivity(i, 0) != null;


        public const string GoogleMapsPackageName = "com.google.android.apps.maps";

        /// <summary>
        /// Asks the package manager for application info on the GoogleMapsPackageName constant.
        /// NameNotFoundException means the package is absent, so the result is false.
        /// </summary>
        bool IsPackageInstalled(string packageName)
        {
            try
            {
                var ai = CrossCurrentActivity.Current.Activity.PackageManager.GetApplicationInfo(GoogleMapsPackageName, 0);
                return ai != null;
            }
            catch (PackageManager.NameNotFoundException)
            {
                return false;
            }
        }

        /// <summary>
        /// The market scheme opens the app's detail page in an installed store app.
        /// </summary>
        void OpenAppStoreDetail(string appId)
        {
            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse($"market://details?id={appId}"));
            CrossCurrentActivity.Current.Activity.StartActivity(intent);
        }
        /// <summary>
        /// Returns Success when a chooser was shown. Otherwise it returns EnablingMapsApp or
        /// DownloadingMapsApp when the user was sent to settings or the store. It returns Failure
        /// when nothing was started.
        /// </summary>
        public async Task<NavigationResult> NavigateToLocationAsync(double latitude, double longitude, string locationName, System.Action noMapsInstalled= null)
        {
            var result = NavigationResult.Failure;
            // Both the location and the query use the same coordinates, e.g. 51.5 and -0.12 give
            // "geo:51.5,-0.12?q=51.5,-0.12".
            var uri = $"geo:{latitude},{longitude}?q={latitude},{longitude}";


            var topActivity = CrossCurrentActivity.Current.Activity;

            try
            {
                var mapIntent = new Intent(Android.Content.Intent.ActionView, Android.Net.Uri.Parse(uri));
                if (CanResolveIntent(topActivity, mapIntent))
                {
                    topActivity.StartActivity(Intent.CreateChooser(mapIntent, Ralmevik.Core.Tools.Strings.Select_Maps_App));
                    result = NavigationResult.Success;
                }
            }
            catch (Exception)
            {
                result = NavigationResult.Failure;
            }

            // Reached when no activity resolves the geo intent or when starting the chooser threw.
            // If Google Maps is installed, the fallback is its app-details settings page. If it is
            // not installed, the fallback is its store page.
            if (result == NavigationResult.Failure)
            {
                try
                {
                    if (IsPackageInstalled(GoogleMapsPackageName))
                    {
                        var settingsIntent = new Intent(Android.Provider.Settings.ActionApplicationDetailsSettings, Android.Net.Uri.Parse($"package:{GoogleMapsPackageName}"));
                        // The settings page is started only when its intent resolves and the
                        // confirm dialog returns false. Any other combination leaves the result as
                        // Failure.
                        if (CanResolveIntent(topActivity, settingsIntent) && !await UserDialogs.Instance.ConfirmAsync("Looks like there are no navigation apps installed", Ralmevik.Core.Tools.Strings.Error))
                        {
                            topActivity.StartActivity(settingsIntent);
                            result = NavigationResult.EnablingMapsApp;
                        }
                    }
                    else
                    {
                        // A confirmed dialog opens the store page. A dismissed one keeps Failure.
                        if (await UserDialogs.Instance.ConfirmAsync("Google Maps not installed", Ralmevik.Core.Tools.Strings.Error))
                        {
                            OpenAppStoreDetail(GoogleMapsPackageName);
                            result = NavigationResult.DownloadingMapsApp;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Instance.Error(ex);
                }

            }
            return result;
        }


        public void OpenMailApp()
        {
        }

        private float _originalBrightness;
        /// <summary>
        /// Each call first records the window's current brightness in _originalBrightness, then
        /// sets the new value on a copy of the window attributes. The copy is assigned back because
        /// the window applies its attributes only on assignment.
        /// </summary>
        public void SetScreenBrightness(float brightness)
        {
            _originalBrightness = CrossCurrentActivity.Current.Activity.Window.Attributes.ScreenBrightness;

            var window = CrossCurrentActivity.Current.Activity.Window;
            var layoutParams = new WindowManagerLayoutParams();
            layoutParams.CopyFrom(window.Attributes);
            layoutParams.ScreenBrightness = brightness;
            window.Attributes = layoutParams;
        }

        /// <summary>
        /// Reapplies the last recorded value through SetScreenBrightness, which records the
        /// brightness in effect at that moment before applying it.
        /// </summary>
        public void RestoreScreenBrightness()
        {
            SetScreenBrightness(_originalBrightness);
        }

        /// <summary>
        /// Ends the process at once by its own pid, so no activity lifecycle callbacks run.
        /// </summary>
        public void ExitApp()
        {
            Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
        }

        /// <summary>
        /// While a review dialog is still open, later callers await that same dialog and return, so
        /// only one dialog is ever shown at a time.
        /// </summary>
        public async Task PromptReviewAppAsync()
        {
            if (_promptTask != null && !_promptTask.IsCompleted)
            {
                await _promptTask;
                return;
            }

            // Nothing happens once the user has accepted before. Choosing "maybe later" leaves the
            // flag false, so the prompt can appear again.
            if (Settings.HasReviewedApp == false)
            {
                _promptTask = UserDialogs.Instance.ConfirmAsync(Ralmevik.Core.Tools.Strings.store_review_message, Ralmevik.Core.Tools.Strings.store_review_title, Ralmevik.Core.Tools.Strings.rate, Ralmevik.Core.Tools.Strings.store_review_maybe_later);
                bool userConfirm = await _promptTask;

                if (userConfirm)
                {
                    // The flag is set before the store is launched, so a failed launch still
                    // counts as reviewed.
                    Settings.HasReviewedApp = true;

                    var topActivity = CrossCurrentActivity.Current.Activity;
                    string id = AppConfig.Environment.BundleId;
                    try
                    {
                        topActivity.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=" + id)));
                    }
                    catch (ActivityNotFoundException)
                    {
                        // ActivityNotFoundException means no app handles the market scheme, so the
                        // web store URL for the same bundle id is opened instead.
                        topActivity.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse("https://play.google.com/store/apps/details?id=" + id)));
                    }
                }

                // Cleared once the dialog finishes, so the next call can show a new prompt when
                // the flag is still false.
                _promptTask = null;
            }
        }

        private Task<bool> _promptTask;


        /// <summary>
        /// Scheduling, updating and cancelling all need an Android context, so each passes the
        /// current top activity to NotificationReminderManager.
        /// </summary>
        public Task ScheduleReminder(MaintenanceReminder reminder)
        {
            var topActivity = CrossCurrentActivity.Current.Activity;
            return NotificationReminderManager.SetAlarm(topActivity, reminder, null);
        }

        public Task RemoveReminder(MaintenanceReminder reminder)
        {
            var topActivity = CrossCurrentActivity.Current.Activity;
            return NotificationReminderManager.CancelAlarm(topActivity, reminder);
        }

        public Task UpdateReminder(MaintenanceReminder reminder)
        {
            var topActivity = CrossCurrentActivity.Current.Activity;
            return NotificationReminderManager.SetAlarm(topActivity, reminder, null);
        }

        public async Task<DateTime> GetNextTriggerDate(MaintenanceReminder reminder)
        {
            var reminders = await NotificationReminderManager.RetrieveReminders();
            // Matches on reminder Type only, taking the first stored reminder of that type. When
            // none matches, default(DateTime) is converted with ToLocalTime.
            return (reminders.FirstOrDefault(i => i.Type == reminder.Type)?.NextTriggerDate ?? default(DateTime)).ToLocalTime();
        }

        public Task RemoveAllReminders()
        {
            var topActivity = CrossCurrentActivity.Current.Activity;
            return NotificationReminderManager.CancelAllAlarms(topActivity);
        }

        public bool CanMakeDevicePayments()
        {
            return false;
        }

        /// <summary>
        /// Hands the file to Xamarin.Essentials, which opens it in whatever app the system picks
        /// for it.
        /// </summary>
        public Task OpenFileInBrowserAsync(string filePath)
        {
            return Launcher.OpenAsync(
                new OpenFileRequest
                {
                    File = new ReadOnlyFile(filePath)
                });
        }

        /// <summary>
        /// True when any provider other than passive or local_database is enabled. An empty
        /// provider list gives false.
        /// </summary>
        public bool IsGeolocationEnabled =>
                _providers.Any(p => !_ignoredProviders.Contains(p) && _manager.IsProviderEnabled(p));


        /// <summary>
        /// Each of these properties fetches the LocationManager again on every access.
        /// GetProviders(false) lists disabled providers as well, so enabled state is checked one
        /// provider at a time.
        /// </summary>
        private Android.Locations.LocationManager _manager => (Android.Locations.LocationManager)Android.App.Application.Context.GetSystemService(Android.Content.Context.LocationService);
        private string[] _providers => _manager.GetProviders(false).ToArray();
        private string[] _ignoredProviders => new[] { "passive", "local_database" };

        public bool CanSendEmail => true;
    }
}
