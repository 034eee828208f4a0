/*
 * Describes one price adjustment: the discount or promotion behind it, its coupon code, its price,
 * who created it and whether it is manual or custom.
 */
using System;

namespace Ralmevik.DTO.Salesforce
{
    public class PriceAdjustment
    {
        public Discount AppliedDiscount { get; set; }

        public string CouponCode { get; set; }

        public string CreatedBy { get; set; }

        /// <summary>
        /// CreationDate and LastModified have private setters, so code outside the class cannot
        /// assign them.
        /// </summary>
        public DateTime CreationDate { get; private set; }

        public bool Custom { get; set; }

        public string ItemText { get; set; }

        public DateTime LastModified { get; private set; }

        public bool Manual { get; set; }

        public float Price { get; set; }

        public string PriceAdjustmentId { get; set; }

        public string PromotionId { get; set; }

        public string PromotionLink { get; set; }
    }
}
