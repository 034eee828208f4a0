using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Newtonsoft.Json;
using Ralmevik.Core.Models;
using Ralmevik.Core.Tools.Helpers;

namespace Ralmevik.Droid.Services
{
    /// <summary>
    /// Keeps the scheduled maintenance reminders in the app's files (one per reminder type) and
    /// sets an alarm for each one's next trigger date; when it is due the alarm sends
    /// REMINDER_SETTING_NOTIFICATION to AlarmNotificationReceiver, which posts the notification
    /// and reschedules. Alarms last as long as the process, so the boot receiver sets them again
    /// from the saved reminders.
    /// </summary>
    public static class NotificationReminderManager
    {
        const string RemindersFile = "maintenance_reminders.json";

        /// <summary>
        /// Longest wait a single alarm timer takes; a later trigger date is reached in steps.
        /// </summary>
        static readonly TimeSpan MaxAlarmWait = TimeSpan.FromDays(30);

        /// <summary>
        /// The file's own settings, as Bootstrap's defaults (snake_case), so it reads the same before Bootstrap runs.
        /// </summary>
        static readonly JsonSerializerSettings FileSettings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore, DateTimeZoneHandling = DateTimeZoneHandling.Utc, ContractResolver = new Ralmevik.SAL.ShouldSerializeContractResolver { NamingStrategy = new Newtonsoft.Json.Serialization.SnakeCaseNamingStrategy() } };

        static readonly SemaphoreSlim _lock = new SemaphoreSlim(1, 1);
        static readonly Dictionary<string, Timer> _alarms = new Dictionary<string, Timer>();
        static bool _bootReceiverEnabled;

        /// <summary>
        /// Enables the boot receiver; this process start counts as the device's boot, so the
        /// receiver sets the saved reminders' alarms again once it is enabled.
        /// </summary>
        public static void EnableBootReceiver(Context context)
        {
            if (_bootReceiverEnabled)
                return;
            _bootReceiverEnabled = true;

            var boot = new Intent(context, typeof(AlarmBootReceiver));
            boot.SetAction("android.intent.action.BOOT_COMPLETED");
            context.SendBroadcast(boot);
        }

        public static async Task<List<MaintenanceReminder>> RetrieveReminders()
        {
            await _lock.WaitAsync();
            try
            {
                return Read();
            }
            finally
            {
                _lock.Release();
            }
        }

        /// <summary>
        /// Saves the reminder (replacing the saved one of its type) with its next trigger date,
        /// the given local date or else its first date, and sets its alarm.
        /// </summary>
        public static async Task SetAlarm(Context context, MaintenanceReminder reminder, DateTime? next = null)
        {
            var triggerDate = (next ?? reminder.GetFirstReminderDate()).ToUniversalTime();
            reminder.NextTriggerDate = triggerDate;

            await _lock.WaitAsync();
            try
            {
                var saved = Read();
                saved.RemoveAll(r => r.Type == reminder.Type);
                saved.Add(reminder);
                Write(saved);
                Schedule(context ?? Android.App.Application.Context, reminder);
            }
            finally
            {
                _lock.Release();
            }
        }

        /// <summary>
        /// Moves the saved reminder's trigger date on to its next date without setting an alarm.
        /// </summary>
        public static async Task UpdateTriggerDate(MaintenanceReminder reminder)
        {
            reminder.NextTriggerDate = reminder.GetNextScheduleDate(reminder.NextTriggerDate.ToLocalTime()).ToUniversalTime();

            await _lock.WaitAsync();
            try
            {
                var saved = Read();
                saved.RemoveAll(r => r.Type == reminder.Type);
                saved.Add(reminder);
                Write(saved);
            }
            finally
            {
                _lock.Release();
            }
        }

        public static async Task CancelAlarm(Context context, MaintenanceReminder reminder)
        {
            await _lock.WaitAsync();
            try
            {
                var saved = Read();
                saved.RemoveAll(r => r.Type == reminder.Type);
                Write(saved);
                CancelTimer(reminder.Type.ToString());
            }
            finally
            {
                _lock.Release();
            }
        }

        public static async Task CancelAllAlarms(Context context)
        {
            await _lock.WaitAsync();
            try
            {
                Write(new List<MaintenanceReminder>());
                lock (_alarms)
                {
                    foreach (var timer in _alarms.Values)
                        timer.Dispose();
                    _alarms.Clear();
                }
            }
            finally
            {
                _lock.Release();
            }
        }

        static void Schedule(Context context, MaintenanceReminder reminder)
        {
            var key = reminder.Type.ToString();
            CancelTimer(key);

            var wait = reminder.NextTriggerDate - DateTime.UtcNow;
            if (wait < TimeSpan.Zero)
                wait = TimeSpan.Zero;
            var due = wait <= MaxAlarmWait;

            var timer = new Timer(_ =>
            {
                CancelTimer(key);
                if (!due)
                {
                    // Not there yet: wait the rest of the way.
                    Schedule(context, reminder);
                    return;
                }

                var intent = new Intent(context, typeof(AlarmNotificationReceiver));
                intent.SetAction(AlarmNotificationReceiver.Actions.REMINDER_SETTING_NOTIFICATION);
                intent.PutExtra(AlarmNotificationReceiver.Extras.REMINDER_TYPE, (int)reminder.Type);
                context.SendBroadcast(intent);
            }, null, due ? wait : MaxAlarmWait, Timeout.InfiniteTimeSpan);

            lock (_alarms)
                _alarms[key] = timer;
        }

        static void CancelTimer(string key)
        {
            lock (_alarms)
            {
                if (_alarms.TryGetValue(key, out var timer))
                {
                    timer.Dispose();
                    _alarms.Remove(key);
                }
            }
        }

        static List<MaintenanceReminder> Read()
        {
            try
            {
                using (var stream = Android.App.Application.Context.OpenFileInput(RemindersFile))
                using (var reader = new StreamReader(stream))
                {
                    return JsonConvert.DeserializeObject<List<MaintenanceReminder>>(reader.ReadToEnd(), FileSettings) ?? new List<MaintenanceReminder>();
                }
            }
            catch (Java.IO.FileNotFoundException)
            {
                return new List<MaintenanceReminder>();
            }
        }

        static void Write(List<MaintenanceReminder> reminders)
        {
            using (var stream = Android.App.Application.Context.OpenFileOutput(RemindersFile, FileCreationMode.Private))
            using (var writer = new StreamWriter(stream))
            {
                writer.Write(JsonConvert.SerializeObject(reminders, FileSettings));
            }
        }
    }
}
