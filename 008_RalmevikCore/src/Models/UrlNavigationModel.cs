/*
 * Immutable description of a link to open: title, URL, analytics event name, and campaign name and
 * content.
 */
using System.Dynamic;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.Models
{
    public class UrlNavigationModel
    {
        public string Title { get; private set; }
        public string Url { get; private set; }
        public string AnalyticsEvent { get; private set; }
        public string CampaignName { get; private set; }
        public string CampaignContent { get; private set; }

        /// <summary>
        /// All five values are set only here; nothing else in the class calls the private setters.
        /// </summary>
        public UrlNavigationModel(string title, string url, string analyticsEvent, string campaignName,
            string campaignContent)
        {
            Title = title;
            Url = url;
            AnalyticsEvent = analyticsEvent;
            CampaignName = campaignName;
            CampaignContent = campaignContent;
        }
    }
}
