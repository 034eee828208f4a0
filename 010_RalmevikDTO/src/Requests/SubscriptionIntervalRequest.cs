/*
 * Sets a subscription's interval as a numeric value paired with a periodicity enum that gives its
 * unit.
 */
using Ralmevik.DTO.Salesforce;
using Newtonsoft.Json;

namespace Ralmevik.DTO.Requests
{
    public class SubscriptionIntervalRequest
    {
        [JsonProperty("c_intervalValue")]
        public int IntervalValue { get; set; }

        [JsonProperty("c_intervalType")]
        public SorPeriodicityEnum IntervalType { get; set; }
    }
}
