/*
 * Sends a subscription's new address, nested under the c_sorAddress key.
 */
using Ralmevik.DTO.Salesforce;
using Newtonsoft.Json;

namespace Ralmevik.DTO.Requests
{
    public class SubscriptionAddressRequest
    {
        [JsonProperty("c_sorAddress")]
        public SorAddress SorAddress { get; set; }
    }
}
