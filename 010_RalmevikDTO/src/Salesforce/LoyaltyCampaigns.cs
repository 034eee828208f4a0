/*
 * Deserializes loyalty campaigns listed under the c_loyaltyCampaigns JSON key. Each campaign has a
 * title, description, image and end date.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
  public class LoyaltyCampaignItem
    {
        [JsonProperty("title")]
        public string Title { get; set; }
        [JsonProperty("description")]
        public string Description { get; set; }
        /// <summary>
        /// The end date is kept as raw text, and callers must parse it.
        /// </summary>
        [JsonProperty("endDate")]
        public string EndDate { get; set; }
        [JsonProperty("image")]
        public string Image { get; set; }
    }
    public class LoyaltyCampaigns
    {
        [JsonProperty("c_loyaltyCampaigns")]
        public System.Collections.Generic.List<LoyaltyCampaignItem> CampaignList { get; set; }
    }
}
