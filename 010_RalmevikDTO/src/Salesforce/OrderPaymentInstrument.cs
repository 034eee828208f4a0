/*
 * Describes one payment applied to an order, with custom gift card, token and transaction fields,
 * and a SortOrder for arranging instruments.
 */
using Ralmevik.DTO.Enums;
using Newtonsoft.Json;

namespace Ralmevik.DTO.Salesforce
{
    public class OrderPaymentInstrument
    {
        public double Amount { get; set; }

        public Status AuthorizationStatus { get; set; }

        public string BankRoutingNumber { get; set; }

        public string MaskedGiftCertificateCode { get; set; }

        public PaymentBankAccount PaymentBankAccount { get; set; }

        public PaymentCard PaymentCard { get; set; }

        public string PaymentInstrumentId { get; set; }

        public PaymentMethodIdEnum PaymentMethodId { get; set; }

        [JsonProperty("c_applePayToken")]
        public string ApplePayToken { get; set; }

        [JsonProperty("c_transactionId")]
        public string TransactionId { get; set; }

        [JsonProperty("c_giftCardPin")]
        public string GiftCardPin { get; set; }

        /// <summary>
        /// The JSON name c_giftCardId is bound to GiftCardNumber.
        /// </summary>
        [JsonProperty("c_giftCardId")]
        public string GiftCardNumber { get; set; }

        /// <summary>
        /// Returns 0 for gift certificates and 1 otherwise, so an ascending sort lists gift
        /// certificates before cards. It is not serialized.
        /// </summary>
        [JsonIgnore]
        public int SortOrder
        {
            get
            {
                if (PaymentMethodId == PaymentMethodIdEnum.GiftCertificate)
                {
                    return 0;
                }

                return 1;
            }
        }
    }
}
