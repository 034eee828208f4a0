/*
 * Card payload for an order payment: the shared card fields plus a security code and device wallet
 * data.
 */
using Ralmevik.DTO.Salesforce;
using Newtonsoft.Json;

namespace Ralmevik.DTO.Salesforce
{
    public class OrderPaymentCardRequest : PaymentCardBase
    {
        /// <summary>
        /// This value is serialized with the request, whereas the SecurityCode on a saved
        /// CustomerPaymentInstrument is ignored by the serializer.
        /// </summary>
        public string SecurityCode {get ; set; }

        /// <summary>
        /// A device wallet payment: its transaction, the method's description, the token's signature
        /// and network, and the encrypted payload.
        /// </summary>
        public string TransactionId { get; set; }
        public string PaymentMethod { get; set; }
        public string Signature { get; set; }
        public string TokenPaymentNetwork { get; set; }
        public PaymentDetail PaymentDetail { get; set; }

        /// <summary>
        /// Copies the nine card fields of PaymentCardBase from card and adds securityCode. The
        /// wallet fields stay null. card must be non-null.
        /// </summary>
        public static OrderPaymentCardRequest FromPaymentCardAndSecurityCode(PaymentCard card, string securityCode)
        {
            return new OrderPaymentCardRequest
            {
                CardType = card.CardType,
                CreditCardToken = card.CreditCardToken,
                ExpirationMonth = card.ExpirationMonth,
                ExpirationYear = card.ExpirationYear,
                Holder = card.Holder,
                IssueNumber = card.IssueNumber,
                Number = card.Number,
                ValidFromMonth = card.ValidFromMonth,
                ValidFromYear = card.ValidFromYear,
                SecurityCode = securityCode
            };
        }
    }
}
