/*
 * Models an order as the service returns it: statuses, addresses, line items, coupons, payment
 * instruments, shipments and totals. Each total is a double, and CreationDate and LastModified are
 * non-nullable, so missing values deserialize as 0 and DateTime.MinValue. Custom fields use
 * explicit c_ JSON names, which keeps their wire names fixed whatever the property is called.
 */
using Ralmevik.DTO.Enums;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class Order
    {
        /// <summary>
        /// The JSON field order_no is read into Id, so code that reads Id gets the order number.
        /// </summary>
        [JsonProperty("order_no")]
        public string Id { get; set; }
        /// <summary>
        /// Holds the messages the service attaches to the response, read from _flash. Each carries
        /// a type, path, text and details such as restriction flags or a coupon.
        /// </summary>
        [JsonProperty("_flash")]
        public List<Flash> Flash { get; set; }
        public ChannelTypeEnum ChannelType { get; set; }

        public ConfirmationStatusEnum ConfirmationStatus { get; set; }

        public ExportStatusEnum ExportStatus { get; set; }

        public PaymentStatusEnum PaymentStatus { get; set; }

        public ShippingStatusEnum ShippingStatus { get; set; }

        public OrderStatusEnum Status { get; set; }

        public TaxationEnum Taxation { get; set; }

        public double AdjustedMerchandizeTotalTax { get; set; }

        public double AdjustedShippingTotalTax { get; set; }

        public OrderAddress BillingAddress { get; set; }

        public List<BonusDiscountLineItem> BonusDiscountLineItems { get; set; }

        public List<CouponItem> CouponItems { get; set; }

        public string CreatedBy { get; set; }

        public DateTime CreationDate { get; set; }

        public string Currency { get; set; }

        public CustomerInfo CustomerInfo { get; set; }

        public string CustomerName { get; set; }

        public string ExternalOrderStatus { get; set; }

        public List<GiftCertificateItem> GiftCertificateItems { get; set; }

        public string GlobalPartyId { get; set; }

        public DateTime LastModified { get; set; }

        public double MerchandizeTotalTax { get; set; }

        /// <summary>
        /// Notes arrive as a single link, not as a list of Note objects.
        /// </summary>
        public SimpleLink Notes { get; set; }

        public List<PriceAdjustment> OrderPriceAdjustments { get; set; }

        public string OrderToken { get; set; }

        public double OrderTotal { get; set; }

        public List<OrderPaymentInstrument> PaymentInstruments { get; set; }

        public List<ProductItem> ProductItems { get; set; }

        public double ProductSubTotal { get; set; }

        public double ProductTotal { get; set; }

        public List<Shipment> Shipments { get; set; }

        public List<ShippingItem> ShippingItems { get; set; }

        public double ShippingTotal { get; set; }

        public double ShippingTotalTax { get; set; }

        public string SiteId { get; set; }

        public string SourceCode { get; set; }

        public double TaxTotal { get; set; }

        /// <summary>
        /// ShippingBeforeDiscounts and ShippingDiscount are read from custom fields; nothing here
        /// derives them from ShippingTotal.
        /// </summary>
        [JsonProperty("c_shippingBeforeDiscounts")]
        public double ShippingBeforeDiscounts { get; set; }

        [JsonProperty("c_shippingDiscount")]
        public double ShippingDiscount { get; set; }

        /// <summary>
        /// The four authorized pickup person fields come from custom JSON names and are plain
        /// strings.
        /// </summary>
        [JsonProperty("c_authorizedPickupPersonEmail")]
        public string AuthorizedPickupPersonEmail { get; set; }

        [JsonProperty("c_authorizedPickupPersonFirstName")]
        public string AuthorizedPickupPersonFirstName { get; set; }

        [JsonProperty("c_authorizedPickupPersonLastName")]
        public string AuthorizedPickupPersonLastName { get; set; }

        [JsonProperty("c_authorizedPickupPersonPhone")]
        public string AuthorizedPickupPersonPhone { get; set; }
    }
}
