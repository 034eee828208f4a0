/*
 * Builds the payment-instrument body for an order request, either from an instrument already on an
 * order or from one the customer has saved. Both factories convert a stored bank account or card
 * to its request form through PaymentBankAccountRequest.FromPaymentBankAccount and
 * OrderPaymentCardRequest.FromPaymentCardAndSecurityCode. Only the card receives the caller's
 * security code. Properties with JsonProperty are written under those c_ names, and the rest take
 * the serializer's naming settings.
 */
using Ralmevik.DTO.Enums;
using Newtonsoft.Json;

namespace Ralmevik.DTO.Salesforce
{
    public class OrderPaymentInstrumentRequest
    {
        public double Amount { get; set; }
        public string BankRoutingNumber { get; set; }
        public string GiftCertificateCode { get; set; }
        public PaymentBankAccountRequest PaymentBankAccount { get; set; }
        public OrderPaymentCardRequest PaymentCard { get; set; }
        public PaymentMethodIdEnum PaymentMethodId { get; set; }
        [JsonProperty("c_applePayToken")]
        public string ApplePayToken { get; set; }
        [JsonProperty("c_transactionId")]
        public string TransactionId { get; set; }
        [JsonProperty("c_giftCardPin")]
        public string GiftCardPin { get; set; }
        [JsonProperty("c_giftCardId")]
        public string GiftCardNumber { get; set; }
        public bool CreateCustomerPaymentInstrument { get; set; }
        public string CustomerPaymentInstrumentId { get; set; }

        /// <summary>
        /// Copies the order instrument's method, amount, transaction id and gift card number and
        /// PIN. GiftCertificateCode, ApplePayToken and the customer-instrument fields keep their
        /// defaults. A null bank account or card stays null instead of being converted, and
        /// instrument itself must not be null.
        /// </summary>
        public static OrderPaymentInstrumentRequest FromOrderPaymentInstrument(OrderPaymentInstrument instrument, string securityCode = null)
        {
            return new OrderPaymentInstrumentRequest
            {
                BankRoutingNumber = instrument.BankRoutingNumber,
                PaymentBankAccount = instrument.PaymentBankAccount != null ? PaymentBankAccountRequest.FromPaymentBankAccount(instrument.PaymentBankAccount) : null,
                PaymentCard = instrument.PaymentCard != null ? OrderPaymentCardRequest.FromPaymentCardAndSecurityCode(instrument.PaymentCard, securityCode) : null,
                PaymentMethodId = instrument.PaymentMethodId,
                TransactionId = instrument.TransactionId,
                GiftCardNumber = instrument.GiftCardNumber,
                GiftCardPin = instrument.GiftCardPin,
                Amount = instrument.Amount
            };
        }

        /// <summary>
        /// Refers to a saved instrument by its id, with CreateCustomerPaymentInstrument held false.
        /// Unlike the order variant, it sets no Amount (it stays 0), no transaction id and no gift
        /// card data.
        /// </summary>
        public static OrderPaymentInstrumentRequest FromCustomerPaymentInstrument(CustomerPaymentInstrument instrument, string securityCode = null)
        {
            return new OrderPaymentInstrumentRequest
            {
                CustomerPaymentInstrumentId = instrument.PaymentInstrumentId,
                CreateCustomerPaymentInstrument = false,
                BankRoutingNumber = instrument.BankRoutingNumber,
                PaymentBankAccount = instrument.PaymentBankAccount != null ? PaymentBankAccountRequest.FromPaymentBankAccount(instrument.PaymentBankAccount) : null,
                PaymentCard = instrument.PaymentCard != null ? OrderPaymentCardRequest.FromPaymentCardAndSecurityCode(instrument.PaymentCard, securityCode) : null,
                PaymentMethodId = instrument.PaymentMethodId
            };
        }
    }
}
