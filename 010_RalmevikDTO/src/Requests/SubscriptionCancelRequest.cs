/*
 * Carries the cancellation reason text for a subscription cancel request.
 */
using Newtonsoft.Json;

namespace Ralmevik.DTO.Requests
{
    public class SubscriptionCancelRequest
    {
        [JsonProperty("c_sorCancelationReasonText")]
        public string SorCancelationReason { get; set; }
    }
}
