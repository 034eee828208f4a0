/*
 * A reward with title, value, issue, use and expiry dates, and a barcode. Rewards are equal when
 * their barcode strings match, and the hash follows the barcode so that equal rewards hash alike.
 */
using System;

namespace Ralmevik.DTO
{
    public class Reward : IEquatable<Reward>
    {
        public string Title { get; set; }

        public int Value { get; set; }

        public DateTime Date { get; set; }

        public DateTime? UsedDate { get; set; }

        public DateTime ExpirationDate { get; set; }

        public string RewardsBarcodeNumber { get; set; }

        public bool Equals(Reward other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(other, this))
            {
                return true;
            }

            return this.RewardsBarcodeNumber == other.RewardsBarcodeNumber;
        }

        public override int GetHashCode()
        {
            // A null barcode hashes to 0. Two rewards with null barcodes are equal, since null ==
            // null.
            return this.RewardsBarcodeNumber == null ? 0 : this.RewardsBarcodeNumber.GetHashCode();
        }
    }
}
