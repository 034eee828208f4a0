/*
 * Gives analytics implementations a shared base: subclasses supply event, page and user-id
 * tracking, while the base picks the user id to report from the session provider and forwards
 * location tracking to the notification service. A static helper tags outbound links with UTM
 * campaign parameters so app traffic can be told apart by platform.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Helpers;
using Xamarin.Essentials;

namespace Ralmevik.Core.Services
{
    public abstract class AnalyticsServiceBase : IAnalyticsService
    {
        protected AnalyticsServiceBase(ISessionProvider sessionProvider, INotificationService notificationService)
        {
            _sessionProvider = sessionProvider;
            _notificationService = notificationService;
        }

        protected abstract void SetUserId(string id);

        private readonly ISessionProvider _sessionProvider;
        private readonly INotificationService _notificationService;
        public abstract void TrackEvent(string eventAction, string eventName);
        public abstract void TrackEvent(string eventName, Dictionary<string, string> eventParams);
        public abstract void TrackEvent(string eventAction, string eventName, Dictionary<string, string> eventParams);
        public abstract void TrackPage(string pageNameToTrack);

        public virtual void SetLocationTrackingEnabled(bool enabled)
        {
            _notificationService.SetLocationTrackingEnabled(enabled);
        }

        public void SetUserId()
        {
            // Reports the signed-in customer's email as the id, and Guest otherwise, the same
            // fallback AuthenticationService uses for its logger.
            if (_sessionProvider.IsUserLoggedIn)
            {
                var user = _sessionProvider.Session.Customer;
                SetUserId(user.Email);
            }
            else
            {
                SetUserId("Guest");
            }
        }

        /// <summary>
        /// Keeps the URL's existing query parameters and overwrites any utm_ key it sets.
        /// utm_medium is always app and utm_source is android on Android and ios on any other
        /// platform. Campaign, term and content are added only when non-blank. Example: on Android
        /// with campaign spring, term null and content banner, it adds utm_medium=app,
        /// utm_source=android, utm_campaign=spring and utm_content=banner, and no utm_term.
        /// </summary>
        public static string AppendUTMParameterToUrl(string originalUrl, string campaignNameValue, string campaignTermValue, string campaignContentValue)
        {
            UriBuilder uriBuilder = new UriBuilder(originalUrl);
            var query = HttpUtility.ParseQueryString(uriBuilder.Query);
            var campaignSource = DeviceInfoHelper.Platform == DevicePlatform.Android ? "android" : "ios";
            query["utm_medium"] = "app";

            if (!string.IsNullOrWhiteSpace(campaignSource))
            {
                query["utm_source"] = campaignSource;
            }

            if (!string.IsNullOrWhiteSpace(campaignNameValue))
            {
                query["utm_campaign"] = campaignNameValue;
            }

            if (!string.IsNullOrWhiteSpace(campaignTermValue))
            {
                query["utm_term"] = campaignTermValue;
            }

            if (!string.IsNullOrWhiteSpace(campaignContentValue))
            {
                query["utm_content"] = campaignContentValue;
            }

            uriBuilder.Query = query.ToString();
            return uriBuilder.ToString();
        }
    }
}
