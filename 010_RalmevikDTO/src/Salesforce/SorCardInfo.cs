using Newtonsoft.Json;

namespace Ralmevik.DTO.Salesforce
{
    /// <summary>
    /// The card a smart-order-refill subscription is charged to; the number comes masked.
    /// </summary>
    public class SorCardInfo
    {
        [JsonProperty("cardNumber")]
        public string CardNumber { get; set; }

        [JsonProperty("cardType")]
        public string CardType { get; set; }

        [JsonProperty("expirationMonth")]
        public int ExpirationMonth { get; set; }

        [JsonProperty("expirationYear")]
        public int ExpirationYear { get; set; }
    }
}
