/*
 * Logs analytics pages and events to the Android device log under the Analytics tag, each line
 * ending with the user id last passed to SetUserId.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Util;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Services;

namespace Ralmevik.Droid.Services
{
    /// <summary>
    /// Android analytics: pages and events go to the device log under the "Analytics" tag,
    /// with the user id AnalyticsServiceBase records.
    /// </summary>
    public class AnalyticsService : AnalyticsServiceBase
    {
        const string TAG = "Analytics";

        /// <summary>
        /// Null until SetUserId runs, so earlier lines show an empty user.
        /// </summary>
        string _userId;

        public AnalyticsService(ISessionProvider sessionProvider, INotificationService notificationService)
            : base(sessionProvider, notificationService)
        {
        }

        protected override void SetUserId(string id)
        {
            _userId = id;
        }

        public override void TrackPage(string pageNameToTrack)
        {
            Log.Info(TAG, $"page {pageNameToTrack} (user {_userId})");
        }

        public override void TrackEvent(string eventAction, string eventName)
        {
            Log.Info(TAG, $"event {eventName}: {eventAction} (user {_userId})");
        }

        public override void TrackEvent(string eventName, Dictionary<string, string> eventParams)
        {
            Log.Info(TAG, $"event {eventName} {Describe(eventParams)} (user {_userId})");
        }

        public override void TrackEvent(string eventAction, string eventName, Dictionary<string, string> eventParams)
        {
            Log.Info(TAG, $"event {eventName}: {eventAction} {Describe(eventParams)} (user {_userId})");
        }

        /// <summary>
        /// Parameters a=1 and b=2 become "{a=1, b=2}" in dictionary enumeration order; null gives
        /// an empty string, and an empty dictionary gives "{}".
        /// </summary>
        static string Describe(Dictionary<string, string> eventParams)
            => eventParams == null ? string.Empty : "{" + string.Join(", ", eventParams.Select(p => p.Key + "=" + p.Value)) + "}";
    }
}
