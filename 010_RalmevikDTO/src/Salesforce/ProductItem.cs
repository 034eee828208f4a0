/*
 * Represents one product line item with its prices, tax, quantity, price adjustments and custom
 * delivery fields. The custom fields map to c_ JSON names. IsFutureDeliveryEnabled is derived from
 * the delivery schedule and is not serialized. Two lines count as equal when their product ids
 * match ignoring case. FromProduct builds a minimal line from a catalog Product.
 */
using Ralmevik.DTO.Enums;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class ProductItem : IEquatable<ProductItem>
    {
        public double AdjustedTax { get; set; }
        public double BasePrice { get; set; }

        public string BonusDiscountLineItemId { get; set; }

        public bool BonusProductLineItem { get; set; }

        public List<ProductItem> BundledProductItems { get; set; }

        public bool Gift { get; set; }

        public string GiftMessage { get; set; }

        public string InventoryId { get; set; }

        public string ItemId { get; set; }

        public string ItemText { get; set; }

        public List<OptionItem> OptionItems { get; set; }

        public double Price { get; set; }

        public double PriceAfterItemDiscount { get; set; }

        public double PriceAfterOrderDiscount { get; set; }

        public string ProductId { get; set; }

        public ProductListItemReference ProductListItem { get; set; }

        public string ProductName { get; set; }

        /// <summary>
        /// Quantity is decimal while prices and tax are double, and FromProduct takes its quantity
        /// as a decimal to match.
        /// </summary>
        public decimal Quantity { get; set; }

        public string ShipmentId { get; set; }

        public string ShippingItemId { get; set; }

        public double Tax { get; set; }

        public double TaxBasis { get; set; }

        public string TaxClassId { get; set; }
        public double TaxRate { get; set; }

        [JsonProperty("price_adjustments")]
        public List<PriceAdjustment> PriceAdjustments { get; set; }

        #region Custom Properties
        [JsonProperty("c_deliveryMethodId")]
        public DeliveryMethod? DeliveryMethod { get; set; }
        [JsonProperty("c_fromStoreId")]
        public string FromStoreId { get; set; }
        [JsonProperty("c_shipToLocationId")]
        public string ShipToLocationId { get; set; }
        [JsonProperty("c_shippingDate")]
        public string ShippingDate { get; set; }
        [JsonProperty("c_subscriptionDeliverySchedule")]
        public SubscriptionDeliverySchedule SubscriptionDeliverySchedule { get; set; }
        /// <summary>
        /// The line can be delivered later or repeatedly: it carries a delivery schedule.
        /// </summary>
        [JsonIgnore]
        public bool IsFutureDeliveryEnabled => SubscriptionDeliverySchedule != null;
        /// <summary>
        /// The loyalty rewards the line earned, by rule id.
        /// </summary>
        [JsonProperty("c_reward")]
        public List<KeyValuePair<string, ProductItemReward>> Reward { get; set; }
        #endregion

        #region IEquatable
        public bool Equals(ProductItem other)
        {
            // Compares only ProductId, ignoring case, price and quantity. Lines with "abc" and
            // "ABC" are equal, and a null ProductId on either side gives false.
            return other != null && ProductId?.Equals(other.ProductId, StringComparison.InvariantCultureIgnoreCase) == true;
        }
        #endregion

        /// <summary>
        /// Sets only the id, the quantity, the base price (from Price) and the inventory id, and
        /// every other field keeps its default. p and p.Inventory must be non-null, or a
        /// NullReferenceException is thrown.
        /// </summary>
        public static ProductItem FromProduct(Product p, decimal qty)
        {
            return new ProductItem
            {
                ProductId = p.Id,
                Quantity = qty,
                BasePrice = p.Price,
                InventoryId = p.Inventory.Id
            };
        }
    }
}
