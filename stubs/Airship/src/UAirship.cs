// Stand-in for Airship's UAirship entry point (push manager, location, named user), written from
// the iOS app's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using UserNotifications;

namespace Airship.Net
{
    public static class UAirship
    {
        public static UAPush PushManager { get; } = new UAPush();

        public static UALocation Location { get; } = new UALocation();

        public static NamedUser NamedUser => NamedUser.Current;
    }

    /// <summary>The push side: the device token, whether the user wants pushes, and how a notification shows.</summary>
    public class UAPush
    {
        public string DeviceToken { get; set; }

        private bool _userPushNotificationsEnabled;

        /// <summary>Turning user notifications on asks the device for permission to notify (alert, badge, sound), as Airship does.</summary>
        public bool UserPushNotificationsEnabled
        {
            get => _userPushNotificationsEnabled;
            set
            {
                _userPushNotificationsEnabled = value;
                if (value)
                    UNUserNotificationCenter.Current.RequestAuthorization(UNAuthorizationOptions.Alert | UNAuthorizationOptions.Badge | UNAuthorizationOptions.Sound, (granted, error) => { });
            }
        }

        /// <summary>A notification arriving in the foreground shows as a banner with sound and badge when pushes are on.</summary>
        public void PresentationOptionsForNotification(UNNotification notification, Action<UNNotificationPresentationOptions> completionHandler)
        {
            completionHandler?.Invoke(UserPushNotificationsEnabled
                ? UNNotificationPresentationOptions.Alert | UNNotificationPresentationOptions.Sound | UNNotificationPresentationOptions.Badge
                : UNNotificationPresentationOptions.None);
        }

        public void DidReceiveNotificationResponse(UNNotificationResponse response, Action completionHandler)
        {
            completionHandler?.Invoke();
        }
    }

    /// <summary>Location updates for Airship's segments: on or off, in the background or not, how often.</summary>
    public class UALocation
    {
        public bool IsEnabled { get; set; }

        public bool IsBackgroundLocationEnabled { get; set; }

        public int UpdateFrequencySeconds { get; private set; }

        public void Enable() => IsEnabled = true;

        public void Disable()
        {
            IsEnabled = false;
            IsBackgroundLocationEnabled = false;
        }

        public void SetLocationUpdateFrequency(int seconds) => UpdateFrequencySeconds = seconds;
    }

    /// <summary>The named user the device is tied to, and its tags by group.</summary>
    public class NamedUser
    {
        private readonly Dictionary<string, HashSet<string>> _tags = new Dictionary<string, HashSet<string>>();

        public static NamedUser Current { get; } = new NamedUser();

        public string Id { get; set; }

        /// <summary>Unties the device from its named user.</summary>
        public void Reset()
        {
            Id = null;
            lock (_tags)
                _tags.Clear();
        }

        public void AddTags(string group, string[] tags)
        {
            lock (_tags)
            {
                if (!_tags.TryGetValue(group, out var set))
                    _tags[group] = set = new HashSet<string>();
                set.UnionWith(tags ?? Array.Empty<string>());
            }
        }

        public void RemoveTags(string group, string[] tags)
        {
            lock (_tags)
            {
                if (_tags.TryGetValue(group, out var set))
                    set.ExceptWith(tags ?? Array.Empty<string>());
            }
        }

        public IReadOnlyCollection<string> TagsIn(string group)
        {
            lock (_tags)
                return _tags.TryGetValue(group, out var set) ? set.ToList() : new List<string>();
        }
    }
}

namespace Airship.iOS
{
    internal static class NamespaceMarker
    {
    }
}

namespace Airship.Messages.Models.Inbox
{
    internal static class NamespaceMarker
    {
    }
}
