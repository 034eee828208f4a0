/*
 * Summarizes a payment method: its type, the card's last four digits and its expiration date, all
 * as strings.
 */
using Newtonsoft.Json;

namespace Ralmevik.DTO.Responses
{
    public class Payment
    {
        [JsonProperty("payment_type")]
        public string PaymentType { set; get; }

        [JsonProperty("last_four_of_cc")]
        public string LastFourOfCc { set; get; }

        [JsonProperty("cc_expiration_date")]
        public string CcExpirationDate { set; get; }
    }
}
