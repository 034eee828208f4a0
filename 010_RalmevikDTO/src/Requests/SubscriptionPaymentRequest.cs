/*
 * Request body for changing a subscription's card: the number as text, the expiry month and year
 * as integers, and a flag that says whether the card update applies.
 */
using Newtonsoft.Json;

namespace Ralmevik.DTO.Requests
{
    public class SubscriptionPaymentRequest
    {
        [JsonProperty("c_updateCardNumber")]
        public string UpdateCardNumber { set; get; }

        [JsonProperty("c_updateCardExpirationMonth")]
        public int UpdateCardExpirationMonth { set; get; }

        [JsonProperty("c_updateCardExpirationYear")]
        public int UpdateCardExpirationYear { set; get; }

        [JsonProperty("c_shouldUpdateCC")]
        public bool ShouldUpdateCC { set; get; }
    }
}
