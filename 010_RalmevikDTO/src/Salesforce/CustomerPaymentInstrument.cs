/*
 * Describes a saved payment instrument and lets it be matched against a card. Equals checks the
 * incoming PaymentCard against this instrument's own PaymentCard, one field at a time.
 */
using Ralmevik.DTO.Enums;
using System;

namespace Ralmevik.DTO.Salesforce
{
    public class CustomerPaymentInstrument : IEquatable<PaymentCard>
    {
        public string BankRoutingNumber { get; set; }

        public DateTime? CreationDate { get; private set; }

        public DateTime? LastModified { get; private set; }

        public string MaskedGiftCertificateCode { get; set; }

        public PaymentBankAccount PaymentBankAccount { get; set; }

        public PaymentCard PaymentCard { get; set; }

        public string PaymentInstrumentId { get; set; }

        public PaymentMethodIdEnum PaymentMethodId { get; set; }

        /// <summary>The customer's primary card.</summary>
        public bool PrimaryFlag { get; set; }

        /// <summary>The security code entered for this card at checkout; the service never sends it.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public string SecurityCode { get; set; }

        /// <summary>
        /// This instance's PaymentCard must be non-null. A null other, or null last digits or
        /// holder on it, returns false. Type, last digits, expiry month and expiry year must match
        /// exactly, and the holder comparison ignores case. The full number is not compared.
        /// </summary>
        public bool Equals(PaymentCard other)
        {
            if (other?.CardType == PaymentCard.CardType
                && other?.NumberLastDigits?.Equals(PaymentCard.NumberLastDigits) == true
                && other?.Holder?.Equals(PaymentCard.Holder, StringComparison.InvariantCultureIgnoreCase) == true
                && other?.ExpirationMonth == PaymentCard.ExpirationMonth
                && other?.ExpirationYear == PaymentCard.ExpirationYear)
            {
                return true;
            }

            return false;
        }
    }
}
