/*
 * A loyalty lookup result: coupon and perk counts and their total values as whole numbers, a
 * points balance, a perks list, and a nullable perk expiration date.
 */
using System;
using System.Collections.Generic;

namespace Ralmevik.DTO
{
    public class LoyaltyResponse
    {
        public string RelateId { get; set; }

        public string ResponseCode { get; set; }

        public int TotalCoupons { get; set; }

        public int TotalCouponValues { get; set; }

        public DateTime TimeStamp { get; set; }

        public bool HasPerks { get; set; }

        public bool HasCoupons { get; set; }

        public PerksPoints Points { get; set; }

        public DateTime? NearPerksExpirationDate { get; set; }

        public List<Perk> Perks { get; set; }

        public int TotalPerks { get; set; }

        public int TotalPerksValue { get; set; }
    }
}
