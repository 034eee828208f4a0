/*
 * Request body for reactivating a subscription: it carries a price-changed flag and the
 * reactivation type under c_ keys.
 */
using Ralmevik.DTO.Enums;
using Newtonsoft.Json;

namespace Ralmevik.DTO.Requests
{
    public class ReactivateSubscriptionRequest
    {
        [JsonProperty("c_sorPriceChanged")]
        public bool SorPriceChanged { get; set; }

        [JsonProperty("c_sorReactivateType")]
        public SorReactivateType SorReactivateType { get; set; }
    }
}
