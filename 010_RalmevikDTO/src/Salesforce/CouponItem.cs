/*
 * Describes a coupon on an order, with its status, validity, and custom perk and bound flags.
 */
using Ralmevik.DTO.Enums;
using Newtonsoft.Json;
using System;

namespace Ralmevik.DTO.Salesforce
{
    public class CouponItem : IEquatable<CouponItem>
    {
        public StatusCodeEnum StatusCode { get; set; }

        public string Code { get; set; }

        public string CouponItemId { get; set; }

        public bool Valid { get; set; }

        [JsonProperty("c_perkCoupon")]
        public bool IsPerkCoupon { get; set; }

        /// <summary>True once the coupon is bound to a price adjustment (its discount is applied).</summary>
        [JsonProperty("c_bound")]
        public bool IsBound { get; set; }


        /// <summary>
        /// Matches on Code alone, ignoring case under the invariant culture, so "SAVE10" equals
        /// "save10". Both Code and other must be non-null.
        /// </summary>
        public bool Equals(CouponItem other)
        {
            return Code.Equals(other.Code, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
