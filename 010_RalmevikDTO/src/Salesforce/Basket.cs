using Ralmevik.DTO.Enums;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralmevik.DTO.Salesforce
{
    /// <summary>
    /// Shopping basket. Fields with a c_ JSON name are custom attributes, and ToPatchBasket copies
    /// only some of them.
    /// </summary>
    public class Basket
    {
        [JsonProperty("_flash")]
        public List<Flash> Flash { get; set; }
        public ChannelTypeEnum ChannelType { get; set; }

        /// <summary>
        /// Represents taxation state of this basket. Expected values are "gross","items_gross_shipping_net", "items_gross", "items_net_shipping_gross", "items_net_shipping_net", "items_net", "net". Controls what prices as well as how taxes get calculated.
        /// </summary>
        public TaxationEnum Taxation { get; set; }

        /// <summary>
        /// The total tax for the line items of the Basket and the line item adjustments without the tax for the basket level adjustments.
        /// </summary>
        public double AdjustedMerchandizeTotalTax { get; set; }

        /// <summary>
        /// The total tax of the shipping charges excluding shipping tax.
        /// </summary>
        public double AdjustedShippingTotalTax { get; set; }

        /// <summary>
        /// Indicates whether the basket is associated with an agent.
        /// </summary>
        public bool AgentBasket { get; set; }

        /// <summary>
        /// The unique identifier of the basket. It is determined on the client.
        /// </summary>
        public string BasketId { get; set; }

        /// <summary>
        /// Represents the billing address.
        /// </summary>
        public OrderAddress BillingAddress { get; set; }

        /// <summary>
        /// Collection of Bonus Discount Line Items associated with this basket.
        /// </summary>
        public List<BonusDiscountLineItem> BonusDiscountLineItems { get; set; }

        /// <summary>
        /// The reference to the customer address book in the SFRA application cartridge. For internal use only.
        /// </summary>
        public string CSessionAddressBook { get; set; }

        /// <summary>
        /// Collection of coupons that have been applied to this basket.
        /// </summary>
        public List<CouponItem> CouponItems { get; set; }

        /// <summary>
        /// Represents the time stamp when this basket has been created.
        /// </summary>
        public DateTime CreationDate { get; private set; }

        /// <summary>
        /// The currency, if any, of the prices within this basket.
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// Describes the current SLAS customer.
        /// </summary>
        public CustomerInfo CustomerInfo { get; set; }

        /// <summary>
        /// Collection of gift certificate items, that is, items with type GiftCertificateItem.
        /// </summary>
        public List<GiftCertificateItem> GiftCertificateItems { get; set; }

        /// <summary>
        /// Inventory TTL of the basket. After this time the inventory reservations may lapse if payment is not settled.
        /// </summary>
        public DateTime InventoryReservationExpiry { get; set; }

        /// <summary>
        /// Represents the timestamp when this basket has last been updated.
        /// </summary>
        public DateTime LastModified { get; private set; }

        /// <summary>
        /// The total tax for merchandized items within this basket.
        /// </summary>
        public double MerchandizeTotalTax { get; set; }

        /// <summary>
        /// A hypermedia link to the notes of this basket.
        /// </summary>
        public SimpleLink Notes { get; set; }

        /// <summary>
        /// The total amount of the order, if any, including all merchandize and shipping charges, as well as adjustments and taxes.
        /// </summary>
        public double OrderTotal { get; set; }

        /// <summary>
        /// Collection of payment instruments, that is, items with type OrderPaymentInstrument.
        /// </summary>
        public List<OrderPaymentInstrument> PaymentInstruments { get; set; }

        /// <summary>
        /// Collection of product items, that is, items with type ProductItem.
        /// </summary>
        public List<ProductItem> ProductItems { get; set; }

        /// <summary>
        /// The subtotal for all line items of the Basket.
        /// </summary>
        [JsonProperty("product_sub_total")]
        public double ProductSubTotal { get; set; }

        /// <summary>
        /// Collection of price adjustments that have been applied to the order.
        /// </summary>
        [JsonProperty("order_price_adjustments")]
        public List<PriceAdjustment> OrderPriceAdjustments { get; set; }

        /// <summary>
        /// The total merchandize value of this basket, including merchandized items only. This value is computed by summing product item adjustments. Gift certificates, shipping cost and taxes are not included in this subtotal. Hence the total value of the basket should not solely rely on this value. The "total_merchandize" calculation of the total value of the cart will create a source of problems as it doesn't consider all the adjustments applied on the cart. No shipping cost and extra taxes are contained in that subtotal, hence the calculation of the total amount of the order should not solely rely on that value.
        /// </summary>
        public double ProductTotal { get; set; }

        /// <summary>
        /// Collection of one or more shipments, with each shipment representing one group of product items with same shipping associations, that is, whether they form a single shipping package.
        /// </summary>
        public List<Shipment> Shipments { get; set; }

        /// <summary>
        /// Collection of one or more non product shipping items.
        /// </summary>
        public List<ShippingItem> ShippingItems { get; set; }

        /// <summary>
        /// The total shipping cost of the basket.
        /// </summary>
        public double ShippingTotal { get; set; }

        /// <summary>
        /// The total tax for shipping.
        /// </summary>
        public double ShippingTotalTax { get; set; }

        /// <summary>
        /// The source code that has been applied to the basket.
        /// </summary>
        public string SourceCode { get; set; }

        /// <summary>
        /// The total tax for the basket. This total includes taxes related to merchandized items, shipping charges and basket-level tax adjustments. However, this total does not include taxes related to gift certificates. This value is computed by summing all taxes of line items. The total value of the cart should not solely rely on this value.
        /// </summary>
        public double TaxTotal { get; set; }

        /// <summary>
        /// Shipping cost before discounts. Together with ShippingDiscount it describes the shipping
        /// charge.
        /// </summary>
        [JsonProperty("c_shippingBeforeDiscounts")]
        public double ShippingBeforeDiscounts { get; set; }

        [JsonProperty("c_shippingDiscount")]
        public double ShippingDiscount { get; set; }

        /// <summary>
        /// Perk coupon codes sent back through ToPatchBasket.
        /// </summary>
        [JsonProperty("c_perkCouponCodes")]
        public IEnumerable<string> PerkCouponCodes { get; set; }

        /// <summary>
        /// Custom loyalty response, not copied by ToPatchBasket.
        /// </summary>
        [JsonProperty("c_clutch_response")]
        public ClutchResponse ClutchResponse { get; set; }

        /// <summary>
        /// The authorized-pickup and store-pickup contact sets are distinct and are each copied
        /// separately.
        /// </summary>
        [JsonProperty("c_authorizedPickupPersonEmail")]
        public string AuthorizedPickupPersonEmail { get; set; }

        [JsonProperty("c_authorizedPickupPersonFirstName")]
        public string AuthorizedPickupPersonFirstName { get; set; }

        [JsonProperty("c_authorizedPickupPersonLastName")]
        public string AuthorizedPickupPersonLastName { get; set; }

        [JsonProperty("c_authorizedPickupPersonPhone")]
        public string AuthorizedPickupPersonPhone { get; set; }

        [JsonProperty("c_storePickupContactEmail")]
        public string StorePickupPersonEmail { get; set; }

        [JsonProperty("c_storePickupContactFirstName")]
        public string StorePickupPersonFirstName { get; set; }

        [JsonProperty("c_storePickupContactLastName")]
        public string StorePickupPersonLastName { get; set; }

        [JsonProperty("c_storePickupContactPhone")]
        public string StorePickupPersonPhone { get; set; }

        /// <summary>
        /// Gift-card payments on the basket: the Clutch total is what its gift-certificate payment
        /// instruments pay; ABH and non-ABH store cards are served as custom attributes (0 when absent).
        /// </summary>
        [JsonIgnore]
        public double ClutchGiftTotal => PaymentInstruments?.Where(p => p.PaymentMethodId == PaymentMethodIdEnum.GiftCertificate).Sum(p => p.Amount) ?? 0;

        [JsonProperty("c_abhGiftTotal")]
        public double ABHGiftTotal { get; set; }

        [JsonProperty("c_nonAbhGiftTotal")]
        public double NonABHGiftTotal { get; set; }

        /// <summary>
        /// The merchandise total after the loyalty calculation; set by the client, never sent.
        /// </summary>
        [JsonIgnore]
        public double AdjustedMerchandizeTotalPrice { get; set; }

        /// <summary>True once a reward amount has been redeemed on the basket (a bound coupon).</summary>
        [JsonIgnore]
        public bool IsAmountAlreadyReedemed => CouponItems?.Any(c => c.IsBound) ?? false;

        /// <summary>Points and rewards can be redeemed while no gift card pays part of the basket.</summary>
        [JsonIgnore]
        public bool IsUserRedemptionOfPointsAndRewardsPossible => ABHGiftTotal == 0 && ClutchGiftTotal == 0 && NonABHGiftTotal == 0;

        /// <summary>
        /// Copies only perk codes and pickup contacts. Totals, items, payment data and the shipping
        /// fields are not included, so new patchable fields must be added here.
        /// </summary>
        public PatchBasket ToPatchBasket() => new PatchBasket
        {
            PerkCouponCodes = PerkCouponCodes,
            AuthorizedPickupPersonEmail = AuthorizedPickupPersonEmail,
            AuthorizedPickupPersonFirstName = AuthorizedPickupPersonFirstName,
            AuthorizedPickupPersonLastName = AuthorizedPickupPersonLastName,
            AuthorizedPickupPersonPhone = AuthorizedPickupPersonPhone,
            StorePickupPersonEmail = StorePickupPersonEmail,
            StorePickupPersonFirstName = StorePickupPersonFirstName,
            StorePickupPersonLastName = StorePickupPersonLastName,
            StorePickupPersonPhone = StorePickupPersonPhone,
        };
    }
}
