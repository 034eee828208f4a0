using System.Collections.Generic;
using MvvmCross;
using Ralmevik.Core.Interfaces;

namespace Ralmevik.Core.Managers.Analytics
{
    /// <summary>Names of the analytics events the loyalty card sends.</summary>
    public static class AnalyticEvents
    {
        public const string PerksView = "perks_view";
        public const string PerksChosenRepsView = "perks_chosen_reps_view";
        public const string PerksPageView = "perks_page_view";
        public const string RepsMainPage = "reps_main_page";
    }

    /// <summary>Sends an event through the app's analytics service, when one is registered.</summary>
    public static class AnalyticsManager
    {
        public static void LogEvent(string eventName)
        {
            if (Mvx.IoCProvider != null && Mvx.IoCProvider.TryResolve<IAnalyticsService>(out var analytics))
                analytics.TrackEvent(eventName, new Dictionary<string, string>());
        }
    }
}
