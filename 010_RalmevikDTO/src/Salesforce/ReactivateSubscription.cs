using System;
using Newtonsoft.Json;

namespace Ralmevik.DTO.Salesforce
{
    /// <summary>
    /// The terms a cancelled subscription is taken up again with (c_reactivateSubscriptionJson).
    /// </summary>
    public class ReactivateSubscription
    {
        [JsonProperty("interval")]
        public int Interval { get; set; }

        [JsonProperty("startDate")]
        public DateTime StartDate { get; set; }

        [JsonProperty("quantity")]
        public int Quantity { get; set; }
    }
}
