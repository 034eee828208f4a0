/*
 * Binds one subscription product entry of the JSON payload onto typed properties through
 * Newtonsoft attributes.
 */
using Newtonsoft.Json;

namespace Ralmevik.DTO.Salesforce
{
    /// <summary>
    /// One product of a smart-order-refill subscription, as listed under c_SorSubscriptions.
    /// </summary>
    public class SorProduct
    {
        [JsonProperty("productID")]
        public string ProductId { get; set; }

        [JsonProperty("packID")]
        public string PackID { get; set; }

        /// <summary>
        /// Decimal, so fractional quantities round-trip.
        /// </summary>
        [JsonProperty("quantity")]
        public decimal QuantitySelected { get; set; }

        [JsonProperty("interval")]
        public int DeliveryInterval { get; set; }

        [JsonProperty("intervalUnit")]
        public string Intervalunit { get; set; }

        /// <summary>
        /// Kept as the raw string; nothing here parses the date.
        /// </summary>
        [JsonProperty("nextDeliveryDate")]
        public string NextDeliveryDate { get; set; }

        [JsonProperty("thumbnailUrl")]
        public string ThumnailUrl { get; set; }
    }
}
