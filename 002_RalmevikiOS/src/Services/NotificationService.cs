/*
 * Passes location, push, named-user and tag settings to the Airship SDK through its static
 * UAirship and NamedUser members.
 */
using Airship.Net;
using Ralmevik.Core.Interfaces;
using MvvmCross;


namespace Ralmevik.iOS.Services
{
    public partial class NotificationService : INotificationService
    {
        public void SetLocationTrackingEnabled(bool enabled)
        {
            if (!enabled)
                UAirship.Location.Disable();
            else
            {
                // Sets the update frequency to 30, then turns location and background location off
                // and back on in this order before calling Enable.
                UAirship.Location.SetLocationUpdateFrequency(30);
                UAirship.Location.IsEnabled = false;
                UAirship.Location.IsBackgroundLocationEnabled = false;
                UAirship.Location.IsBackgroundLocationEnabled = true;
                UAirship.Location.IsEnabled = true;
                UAirship.Location.Enable();
            }
        }

        public void RegisterForPushNotifications(bool enabled)
        {
            UAirship.PushManager.UserPushNotificationsEnabled = enabled;
        }

        public void SetReminderNamedUser(string id)
        {
            UAirship.NamedUser.Reset();
            // Reset runs first, and then the given id is appended to the Id property.
            UAirship.NamedUser.Id += id;
        }

        public void ToggleNotificationTagName(bool isOn, string tag)
        {
            if (isOn == true)
            {
                // Both branches use the "android" tag group.
                NamedUser.Current.AddTags("android", new string[] { tag });
            }
            else
            {
                NamedUser.Current.RemoveTags("android", new string[] { tag });
            }
        }
    }
}
