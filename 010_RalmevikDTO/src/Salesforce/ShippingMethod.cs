/*
 * A shipping option with its price, store pickup flag and the promotions that apply to it.
 */
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class ShippingMethod
    {
        /// <summary>
        /// A plain bool, so an absent value reads as false.
        /// </summary>
        public bool CStorePickupEnabled { get; set; }
        public string Description { get; set; }
        public string ExternalShippingMethod { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public double Price { get; set; }
        public List<ShippingPromotion> ShippingPromotions { get; set; }
    }
}
