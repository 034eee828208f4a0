namespace Ralmevik.Core.Interfaces
{
    using System.Collections.Generic;
    using Ralmevik.Core.Models;
    using Ralmevik.Core.Models.Analytics;
    using Ralmevik.Core.Tools.Enums;
    using Ralmevik.SAL.Models;

    /// <summary>
    /// Analytics service.
    /// </summary>
    public interface IAnalyticsService
    {
        /// <summary>
        /// Sets the user identifier.
        /// </summary>
        void SetUserId();

        /// <summary>
        /// Tracks the page.
        /// </summary>
        /// <param name="pageNameToTrack">Page name to track.</param>
        void TrackPage(string pageNameToTrack);

        /// <summary>
        /// Tracks the event.
        /// </summary>
        /// <param name="eventName">Event name.</param>
        /// <param name="eventParams">Event parameters.</param>
        void TrackEvent(string eventName, Dictionary<string, string> eventParams);

        /// <summary>
        /// Tracks the event.
        /// </summary>
        /// <param name="eventAction">Event action.</param>
        /// <param name="eventName">Event name.</param>
        void TrackEvent(
            string eventAction,
            string eventName);

        /// <summary>
        /// Tracks the event.
        /// </summary>
        /// <param name="eventAction">Event action.</param>
        /// <param name="eventName">Event name.</param>
        /// <param name="eventParams">Event parameters.</param>
        void TrackEvent(
            string eventAction,
            string eventName,
            Dictionary<string, string> eventParams);
    }
}
