/*
 * The request body for saving a payment instrument, holding a card, a bank account or a gift
 * certificate code alongside the PaymentMethodId.
 */
using Ralmevik.DTO.Enums;

namespace Ralmevik.DTO.Salesforce
{
    public class CustomerPaymentInstrumentRequest
    {
        public string BankRoutingNumber { get; set; }

        public string GiftCertificateCode { get; set; }

        public PaymentBankAccountRequest PaymentBankAccount { get; set; }

        public CustomerPaymentCardRequest PaymentCard { get; set; }

        public PaymentMethodIdEnum PaymentMethodId { get; set; }
    }
}
