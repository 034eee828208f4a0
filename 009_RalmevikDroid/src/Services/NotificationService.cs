using System.Collections.Generic;
using Android.Util;
using Ralmevik.Core.Interfaces;

namespace Ralmevik.Droid.Services
{
    /// <summary>
    /// Android push settings: whether push and location tracking are on, the named user reminders
    /// are sent to and the user's notification tags; reminders post to the "Reminders" channel.
    /// </summary>
    public class NotificationService : INotificationService
    {
        const string TAG = "NotificationService";

        readonly HashSet<string> _tags = new HashSet<string>();

        public bool PushNotificationsEnabled { get; private set; }

        public bool LocationTrackingEnabled { get; private set; }

        public string NamedUser { get; private set; }

        public IReadOnlyCollection<string> Tags => _tags;

        public void SetLocationTrackingEnabled(bool enabled)
        {
            LocationTrackingEnabled = enabled;
            Log.Debug(TAG, $"location tracking {(enabled ? "on" : "off")}");
        }

        public void RegisterForPushNotifications(bool register)
        {
            PushNotificationsEnabled = register;
            Log.Debug(TAG, $"push notifications {(register ? "on" : "off")}");
        }

        public void SetReminderNamedUser(string id)
        {
            NamedUser = id;
        }

        /// <summary>
        /// The channel reminder notifications are posted to (created in MainApplication).
        /// </summary>
        public string GetNotificationChannelId()
        {
            return AlarmNotificationReceiver.CHANNEL_ID;
        }

        public void ToggleNotificationTagName(bool isOn, string tag)
        {
            if (isOn)
                _tags.Add(tag);
            else
                _tags.Remove(tag);
        }
    }
}
