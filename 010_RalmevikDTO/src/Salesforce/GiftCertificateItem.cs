/*
 * Describes a gift certificate line with its amount, message, sender, recipient and shipment.
 */
using System;

namespace Ralmevik.DTO.Salesforce
{
    public class GiftCertificateItem : IEquatable<GiftCertificateItem>
    {
        public double Amount { get; set; }

        public string GiftCertificateItemId { get; set; }

        public string Message { get; set; }

        public string RecipientEmail { get; set; }

        public string RecipientName { get; set; }

        public string SenderName { get; set; }

        public string ShipmentId { get; set; }


        /// <summary>
        /// Compares ids ordinally and case-sensitively. This instance's id and other must both be
        /// non-null.
        /// </summary>
        public bool Equals(GiftCertificateItem other)
        {
            return GiftCertificateItemId.Equals(other.GiftCertificateItemId);
        }
    }
}
