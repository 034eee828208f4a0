/*
 * A member offer with title, description, expiry, image and barcode. Two deals are equal when
 * their OfferId strings match.
 */
using System;

namespace Ralmevik.DTO
{
    public class MemberDeal : IEquatable<MemberDeal>
    {
        public string OfferId { get; set; }

        public string OfferTitle { get; set; }

        public string OfferDescriptionText { get; set; }

        public DateTime OfferExpirationDate { get; set; }

        public string OfferImageUrl { get; set; }

        public string OfferBarcodeNumber { get; set; }

        /// <summary>
        /// The class defines no == operator, so other == this is a reference check. Two deals whose
        /// OfferIds are both null also count as equal.
        /// </summary>
        public bool Equals(MemberDeal other) => other == this || (other != null && other.OfferId == OfferId);
    }
}
