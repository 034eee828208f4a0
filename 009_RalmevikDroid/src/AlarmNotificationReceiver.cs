/*
 * Shows a notification when a reminder alarm fires and then schedules that reminder again. The
 * reminder type is read from the intent and matched against the saved reminders. The matching
 * reminder supplies the title and body, and a tap opens the splash activity with the type
 * attached.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Runtime;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Droid.Services;
using Ralmevik.Droid.Views;
using MvvmCross.Logging;
using MvvmCross.Platforms.Android;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Plugin.Messenger;
using static Android.Manifest;
using Task = System.Threading.Tasks.Task;

namespace Ralmevik.Droid
{
    [BroadcastReceiver(Enabled = true)]
    [Register("ralmevik.droid.AlarmNotificationReceiver")]
    public class AlarmNotificationReceiver : BroadcastReceiver
    {
        /// <summary>
        /// Must match the id of the channel created in MainApplication. On API 26 and later, a
        /// notification posted to a channel that does not exist is not shown.
        /// </summary>
        public const string CHANNEL_ID = "Reminders";

        public override async void OnReceive(Context context, Intent intent)
        {
            Console.WriteLine("Alarm Fired!");

            // Any broadcast with another action, or with no action, is ignored.
            if(intent.Action != null && intent.Action == Actions.REMINDER_SETTING_NOTIFICATION)
            {
                Console.WriteLine("Reminder Notification Detected!");
                // If the extra is missing, the type falls back to 0.
                var type = (ReminderType)intent.GetIntExtra(Extras.REMINDER_TYPE, 0);

                var saved = await NotificationReminderManager.RetrieveReminders();

                // Only the first saved reminder of the matching type is used.
                var reminder = saved.FirstOrDefault(r => r.Type == type);

                if(reminder is null)
                {
                    Console.WriteLine($"Error! Couldn't find a matching reminder type for {type}..no notification will be displayed");
                    return;
                }

                Console.WriteLine($"Creating and showing notification for " + reminder.Type);
                Intent i = new Intent(context, typeof(SplashActivity));
                i.PutExtra(Extras.REMINDER_TYPE, (int)type);
                // Every reminder uses request code 0 with UpdateCurrent, so they share one
                // PendingIntent. Its extras are replaced by those of the latest notification.
                PendingIntent pendingIntent = PendingIntent.GetActivity(context, 0, i, PendingIntentFlags.UpdateCurrent);
                Android.App.Notification notification = new NotificationCompat.Builder(context, CHANNEL_ID)
                    .SetContentTitle(reminder.Title)
                    .SetContentText(reminder.Body)
                    .SetAutoCancel(true)
                    .SetContentIntent(pendingIntent)
                    .SetPriority((int)NotificationPriority.High)
                    .SetColor(ContextCompat.GetColor(context, Resource.Color.primary))
                    .SetChannelId(CHANNEL_ID)
                    .SetSmallIcon(Resource.Drawable.ic_settings_24px)
                    .Build();

                var notificationManager = context.GetSystemService(Context.NotificationService) as NotificationManager;

                // The reminder type is used as the notification id, so a new notification of the
                // same type replaces the earlier one instead of adding a second.
                var nId = (int)type;
                notificationManager.Notify(nId, notification);
                await Reschedule(context, reminder);
            }
        }

        /// <summary>
        /// The action string checked by OnReceive.
        /// </summary>
        internal static class Actions
        {
            public const string REMINDER_SETTING_NOTIFICATION = "REMINDER_SETTING_NOTIFICATION";
        }

        /// <summary>
        /// The key for the reminder type, used both when the alarm fires and when opening the
        /// splash screen.
        /// </summary>
        internal static class Extras
        {
            public const string REMINDER_TYPE = "TYPE";
        }
        
        /// <summary>
        /// Cadences ordered below Weekly only update the stored trigger date. Weekly and later
        /// cadences set a new alarm at the date computed from the current trigger time in local
        /// time.
        /// </summary>
        private Task Reschedule(Context context, MaintenanceReminder reminder)
        {
            Console.WriteLine("Scheduling next reminder for " + reminder.Title + "...");

            // get next scheduled date...but only if the reminder is set to repeat
            return reminder.Cadence < Cadence.Weekly ? NotificationReminderManager.UpdateTriggerDate(reminder)
                : NotificationReminderManager.SetAlarm(
                    context,
                    reminder,
                    MaintenanceReminderHelpers.GetNextScheduleDate(reminder, reminder.NextTriggerDate.ToLocalTime())
                );
        }
    }
}
