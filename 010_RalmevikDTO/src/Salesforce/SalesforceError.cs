/*
 * Error body from the Salesforce API: a version string and a fault with type, message and optional
 * arguments.
 */
using Newtonsoft.Json;
using System;

namespace Ralmevik.DTO.Salesforce
{
    public class SalesforceError
    {
        /// <summary>
        /// Read from the JSON key _v.
        /// </summary>
        [JsonProperty("_v")]
        public string Version { get; set; }
        public Fault Fault { get; set; }

    }

    public class Fault
    {
        public string Type { get; set; }
        public string Message { get; set; }
        public Arguments Arguments { get; set; }
    }

    /// <summary>
    /// Every argument key is declared here; keys absent from a given fault leave strings null and
    /// StatusCode at zero.
    /// </summary>
    public class Arguments
    {
        [JsonProperty("gift_certificate_item_id")]
        public string GiftCertificateItemId { get; set; }
        [JsonProperty("attribute")]
        public string Attribute { get; set; }
        [JsonProperty("discount_type")]
        public string DiscountType { get; set; }
        [JsonProperty("shipment_id")]
        public string ShipmentId { get; set; }
        [JsonProperty("couponCode")]
        public string CouponCode { get; set; }
        /// <summary>
        /// BasketIds is a single string, not a list.
        /// </summary>
        [JsonProperty("basketIds")]
        public string BasketIds { get; set; }
        [JsonProperty("statusCode")]
        public int StatusCode { get; set; }
        [JsonProperty("statusMessage")]
        public string StatusMessage { get; set; }

    }
}
