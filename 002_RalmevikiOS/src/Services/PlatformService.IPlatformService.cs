using System;
using System.Threading.Tasks;
using Foundation;
using PassKit;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools.Enums;
using UIKit;
using UserNotifications;

namespace Ralmevik.iOS.Services
{
    /// <summary>
    /// PlatformService's other IPlatformService members: device payments,
    /// notification permission, directions, links, the review prompt and maintenance reminders
    /// (kept as local notifications by MaintenanceReminderManager).
    /// </summary>
    public partial class PlatformService
    {
        public bool CanMakeDevicePayments() => PKPaymentAuthorizationViewController.CanMakePayments;

        public async Task<NotificationStatus> GetNotificationStatusAsync()
        {
            var settings = await UNUserNotificationCenter.Current.GetNotificationSettingsAsync();
            switch (settings.AuthorizationStatus)
            {
                case UNAuthorizationStatus.Authorized:
                case UNAuthorizationStatus.Provisional:
                case UNAuthorizationStatus.Ephemeral:
                    return NotificationStatus.Authorized;
                case UNAuthorizationStatus.Denied:
                    return NotificationStatus.Denied;
                default:
                    return NotificationStatus.Undetermined;
            }
        }

        /// <summary>Opens directions to the place in the maps app.</summary>
        public Task<NavigationResult> NavigateToLocationAsync(double latitude, double longitude, string name, Action onFailure)
        {
            var url = NSUrl.FromString($"maps://?daddr={latitude.ToString(System.Globalization.CultureInfo.InvariantCulture)},{longitude.ToString(System.Globalization.CultureInfo.InvariantCulture)}&q={Uri.EscapeDataString(name ?? string.Empty)}");
            if (url != null && UIApplication.SharedApplication.OpenUrl(url))
                return Task.FromResult(NavigationResult.Success);
            onFailure?.Invoke();
            return Task.FromResult(NavigationResult.Failure);
        }

        /// <summary>Opens the downloaded file (a path, not a URL) in the app that shows its kind.</summary>
        public Task OpenFileInBrowserAsync(string filePath)
        {
            return Xamarin.Essentials.Launcher.OpenAsync(
                new Xamarin.Essentials.OpenFileRequest
                {
                    File = new Xamarin.Essentials.ReadOnlyFile(filePath)
                });
        }

        /// <summary>The device stand-in has no App Store to rate the app in.</summary>
        public Task PromptReviewAppAsync() => Task.CompletedTask;

        /// <summary>A local notification with the reminder's title and message, due on its first date from now (as on Android).</summary>
        public Task ScheduleReminder(MaintenanceReminder reminder) => ScheduleReminder(reminder, Ralmevik.Core.Tools.Helpers.MaintenanceReminderHelpers.GetFirstReminderDate(reminder));

        /// <summary>
        /// When a reminder's notification fires, schedules its next one from the date it was due
        /// (as Android's AlarmNotificationReceiver.Reschedule): the first such date still to come,
        /// so one that fired while the app stayed closed for longer than its cadence fires again.
        /// </summary>
        public async Task RescheduleReminder(UNNotificationRequest request)
        {
            var reminder = await MvvmCross.Mvx.IoCProvider.Resolve<IRootStore>().MaintenanceReminderStore.GetById(request.Identifier);
            if (reminder != null && request.Trigger is UNCalendarNotificationTrigger trigger)
            {
                var c = trigger.DateComponents;
                var due = new DateTime((int)c.Year, (int)c.Month, (int)c.Day, (int)c.Hour, (int)c.Minute, 0);
                do due = Ralmevik.Core.Tools.Helpers.MaintenanceReminderHelpers.GetNextScheduleDate(reminder, due); while (due <= DateTime.Now);
                await ScheduleReminder(reminder, due);
            }
        }

        Task ScheduleReminder(MaintenanceReminder reminder, DateTime due)
        {
            var content = new UNMutableNotificationContent
            {
                Title = reminder.Title ?? string.Empty,
                Body = reminder.Body ?? string.Empty,
            };
            var components = new NSDateComponents { Year = due.Year, Month = due.Month, Day = due.Day, Hour = due.Hour, Minute = due.Minute };
            var request = UNNotificationRequest.FromIdentifier(reminder.Id, content, UNCalendarNotificationTrigger.CreateTrigger(components, false));
            return UNUserNotificationCenter.Current.AddNotificationRequestAsync(request);
        }

        /// <summary>Replaces the pending notification (same identifier).</summary>
        public Task UpdateReminder(MaintenanceReminder reminder) => ScheduleReminder(reminder);

        public Task RemoveReminder(MaintenanceReminder reminder)
        {
            UNUserNotificationCenter.Current.RemovePendingNotificationRequests(new[] { reminder.Id });
            return Task.CompletedTask;
        }

        /// <summary>When the reminder's pending notification fires next (DateTime.MinValue when none is pending).</summary>
        public async Task<DateTime> GetNextTriggerDate(MaintenanceReminder reminder)
        {
            var pending = await UNUserNotificationCenter.Current.GetPendingNotificationRequestsAsync();
            foreach (var request in pending)
            {
                if (request.Identifier == reminder.Id && request.Trigger is UNCalendarNotificationTrigger trigger && trigger.NextTriggerDate != null)
                    return (DateTime)trigger.NextTriggerDate;
            }
            return DateTime.MinValue;
        }

        public Task RemoveAllReminders()
        {
            UNUserNotificationCenter.Current.RemoveAllPendingNotificationRequests();
            return Task.CompletedTask;
        }
    }

    public partial class NotificationService
    {
        /// <summary>iOS has no notification channels; the app's one category name stands for it.</summary>
        public string GetNotificationChannelId() => "reminder";
    }
}
