using Ralmevik.DTO.Enums;
using System;

namespace Ralmevik.DTO.Salesforce
{
    /// <summary>
    /// A card as stored on the service, with masked number details.
    /// </summary>
    public class PaymentCard : PaymentCardBase, IEquatable<PaymentCard>
    {
        public bool CreditCardExpired { get; set; }

        public string MaskedNumber { get; set; }

        public string NumberLastDigits { get; set; }

        #region IEquatable
        /// <summary>
        /// Two cards are equal when their type, last digits, holder and expiry month and year
        /// match. A null argument gives false. The holder is compared ignoring case, and a null
        /// holder or null last digits on this card gives false.
        /// </summary>
        public bool Equals(PaymentCard other)
        {
            if(other?.CardType == CardType && other?.NumberLastDigits?.Equals(NumberLastDigits) == true &&
                other?.Holder?.Equals(Holder, StringComparison.InvariantCultureIgnoreCase) == true &&
                other?.ExpirationMonth == ExpirationMonth && other?.ExpirationYear == ExpirationYear)
            {
                return true;
            }

            return false;
        }
        #endregion
    }
}
