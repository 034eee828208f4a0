/*
 * One shipment of a Salesforce order: status, tax and total figures, address, shipping method and
 * tracking, plus store pickup fields read from c_-prefixed JSON keys.
 */
using Ralmevik.DTO.Constants;
using Ralmevik.DTO.Enums;
using Newtonsoft.Json;

namespace Ralmevik.DTO.Salesforce
{
    public class Shipment
    {
        /// <summary>
        /// Nullable, so a missing status stays null instead of taking the enum's first value.
        /// </summary>
        public ShippingStatusEnum? ShippingStatus { get; set; }
        public double AdjustedMerchandizeTotalTax { get; set; }
        public double AdjustedShippingTotalTax { get; set; }
        public string CShipmentType { get; set; }
        public bool Gift { get; set; }
        public string GiftMessage { get; set; }
        public double MerchandizeTotalTax { get; set; }
        public double ProductSubTotal { get; set; }
        public double ProductTotal { get; set; }
        public string ShipmentId { get; set; }
        public string ShipmentNo { get; set; }
        public double ShipmentTotal { get; set; }
        /// <summary>
        /// The address uses the OrderAddress type; the method carries its own price and promotions.
        /// </summary>
        public OrderAddress ShippingAddress { get; set; }
        public ShippingMethod ShippingMethod { get; set; }
        public double ShippingTotal { get; set; }
        public double ShippingTotalTax { get; set; }
        public double TaxTotal { get; set; }
        /// <summary>
        /// The three store pickup fields that follow use explicit c_ JSON keys, unlike the rest.
        /// </summary>
        public string TrackingNumber { get; set; }
        /// <summary>
        /// BOPIS
        /// </summary>
        [JsonProperty("c_deliveryMethod")]
        public DeliveryMethod? DeliveryMethod { get; set; }
        /// <summary>
        /// BOPIS
        /// </summary>
        [JsonProperty("c_fromStoreId")]
        public string FromStoreId { get; set; }
        /// <summary>
        /// BOPIS
        /// </summary>
        [JsonProperty("c_store_pickup_message")]
        public string StorePickupMessage { get; set; }
    }
}
