using Newtonsoft.Json;
using System;

namespace Ralmevik.DTO.Salesforce
{
    /// <summary>
    /// The names the checkout's gift-card cell reads a card by: its number, its type, and the
    /// date its balance expires (an expiry counted zero days on from that date).
    /// </summary>
    public partial class CustomerGiftCardItem
    {
        [JsonIgnore]
        public string Number => CardNumber;

        [JsonIgnore]
        public string Type => CardType;

        [JsonIgnore]
        public DateTime? ActivationDate => BalanceExpiryAsDateTime;

        [JsonIgnore]
        public int Expires_after_days => 0;
    }
}
