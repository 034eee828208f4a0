/*
 * Maps a customer gift card record from JSON, with its number, type, PIN, balance amount, balance
 * expiry text, scale and sequence number. Two records count as the same card when their card
 * numbers match.
 */
using Newtonsoft.Json;
using System;

namespace Ralmevik.DTO.Salesforce
{
    public partial class CustomerGiftCardItem : IEquatable<CustomerGiftCardItem>
    {
        [JsonProperty("cardNumber")]
        public string CardNumber { get; set; }
        [JsonProperty("cardType")]
        public string CardType { get; set; }
        [JsonProperty("pin")]
        public string Pin { get; set; }
        [JsonProperty("balanceExpiry")]
        public string BalanceExpiry { get; set; }
        [JsonProperty("balance")]
        public float Balance { get; set; }
        [JsonProperty("balanceType")]
        public string BalanceType { get; set; }
        [JsonProperty("balanceCode")]
        public string balanceCode { get; set; }
        [JsonProperty("scale")]
        public int Scale { get; set; }
        [JsonProperty("sequenceNr")]
        public int SequenceNr { get; set; }
        /// <summary>
        /// This get-only property has no JSON attribute and no setter, so it stays null unless
        /// assigned in a constructor.
        /// </summary>
        public Nullable<System.DateTime> BalanceExpiryAsDateTime { get; }

        /// <summary>
        /// A null argument is never equal. Card numbers compare ordinally, so two items with null
        /// card numbers are equal.
        /// </summary>
        public bool Equals(CustomerGiftCardItem other) => other != null && CardNumber == other.CardNumber;
    }
}
