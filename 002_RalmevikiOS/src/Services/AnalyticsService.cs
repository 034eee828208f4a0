/*
 * Analytics service for iOS that passes the session provider and notification service to
 * AnalyticsServiceBase and overrides its user-id, event and page hooks. As written, every override
 * and the private bundle helper has an empty body, so calls that reach this class return at once
 * without recording anything.
 */
using Foundation;
using Ralmevik.Core.Services;
using System.Collections.Generic;
using Firebase.Analytics;
using Ralmevik.Core.Models;

namespace Ralmevik.iOS.Services
{
    public class AnalyticsService: AnalyticsServiceBase
    {
        public AnalyticsService(Ralmevik.Core.Interfaces.ISessionProvider sessionProvider, Ralmevik.Core.Interfaces.INotificationService notificationService)
            : base(sessionProvider, notificationService)
        {
        }

        
        protected override void SetUserId(string id)
        {
        }
        public override void TrackEvent(string eventAction, string eventName)
        {
        }
        public override void TrackEvent(string eventName, Dictionary<string, string> eventParams)
        {
        }

        void TrackEventWithBundle(string eventName, NSDictionary<NSString, NSObject> bundle)
        {
        }
        public override void TrackPage(string pageNameToTrack)
        {
        }

        public override void TrackEvent(string eventAction, string eventName, Dictionary<string, string> eventParams)
        {
        }
    }
}
