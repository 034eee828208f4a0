/*
 * Describes one shipping method's promised delivery: its name, ID, whether it applies, and the
 * delivery date in UTC.
 */
using Newtonsoft.Json;
using System;

namespace Ralmevik.DTO.Salesforce
{
    public class PromiseDate
    {
        [JsonProperty("shippingName")]
        public string ShippingName { get; set; }
        [JsonProperty("shippingId")]
        public string ShippingId { get; set; }
        [JsonProperty("isApplicable")]
        public bool IsApplicable { get; set; }
        /// <summary>
        /// This date is non-nullable, so a missing key leaves it at DateTime.MinValue.
        /// </summary>
        [JsonProperty("utcDeliveryDate")]
        public DateTime UtcDeliveryDate { get; set; }
    }
}
