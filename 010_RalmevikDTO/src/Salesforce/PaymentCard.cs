/*
 * Models a stored payment card together with checkout-only details that Json.NET skips when it
 * writes the card. The full constructor fills both parts for a saved card picked at checkout.
 * CannotExpireInMonth checks the expiry against the local clock. Equals treats two cards as the
 * same when their type, last digits, holder and expiry match.
 */
using Ralmevik.DTO.Enums;
using System;

namespace Ralmevik.DTO.Salesforce
{
    public class PaymentCard : PaymentCardBase, IEquatable<PaymentCard>
    {
        public bool CreditCardExpired { get; set; }

        public string MaskedNumber { get; set; }

        public string NumberLastDigits { get; set; }

        public PaymentCard() { }

        /// <summary>
        /// A saved card at checkout: the instrument's card details with its security code, the
        /// stored first/last digits and the customer paying with it.
        /// </summary>
        public PaymentCard(string paymentInstrumentId, bool primary, string maskedNumber, CreditCardType cardType,
            int expirationYear, int expirationMonth, string securityCode, string cardFirstFour, string cardLastFour,
            bool hasStoredDigits, string email, string firstName, string lastName, string customerId, string customerAccountId)
        {
            PaymentInstrumentId = paymentInstrumentId;
            Primary = primary;
            MaskedNumber = maskedNumber;
            CardType = cardType;
            ExpirationYear = expirationYear;
            ExpirationMonth = expirationMonth;
            SecurityCode = securityCode;
            // Without stored digits, both the first four and the last four stay null, whatever
            // values were passed in.
            CardFirstFour = hasStoredDigits ? cardFirstFour : null;
            CardLastFour = hasStoredDigits ? cardLastFour : null;
            // Takes the last four characters of the mask, or the whole mask when it is shorter. A
            // 16-character mask ending in 1234 gives 1234, a 2-character mask gives both
            // characters, and a null mask leaves the value null.
            NumberLastDigits = maskedNumber?.Substring(Math.Max(0, maskedNumber.Length - 4));
            Email = email;
            // A null name part becomes empty, and Trim drops the leftover space. First name A with
            // last name B gives "A B", a null first name gives "B", and both null give an empty
            // string.
            Holder = $"{firstName} {lastName}".Trim();
            CustomerId = customerId;
            CustomerAccountId = customerAccountId;
        }

        /// <summary>
        /// The JsonIgnore properties stay in memory only and are never written into the serialized
        /// card.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public string PaymentInstrumentId { get; set; }
        [Newtonsoft.Json.JsonIgnore] public bool Primary { get; set; }
        [Newtonsoft.Json.JsonIgnore] public string SecurityCode { get; set; }
        [Newtonsoft.Json.JsonIgnore] public string CardFirstFour { get; set; }
        [Newtonsoft.Json.JsonIgnore] public string CardLastFour { get; set; }
        [Newtonsoft.Json.JsonIgnore] public string Email { get; set; }
        [Newtonsoft.Json.JsonIgnore] public string CustomerId { get; set; }
        [Newtonsoft.Json.JsonIgnore] public string CustomerAccountId { get; set; }
        [Newtonsoft.Json.JsonIgnore] public string OrderTotal { get; set; }
        [Newtonsoft.Json.JsonIgnore] public bool IsSelected { get; set; }

        /// <summary>
        /// True when the card runs out this month (a two-digit year counts from 2000), so it
        /// cannot pay for an order that ships later in the month.
        /// </summary>
        public bool CannotExpireInMonth()
        {
            // Years under 100 get 2000 added, so two-digit and four-digit expiries compare the
            // same way. DateTime.Now is local time.
            var year = ExpirationYear < 100 ? ExpirationYear + 2000 : ExpirationYear;
            var now = DateTime.Now;
            return year == now.Year && ExpirationMonth == now.Month;
        }

        #region IEquatable
        public bool Equals(PaymentCard other)
        {
            // Last digits are compared case-sensitively, and the holder is compared ignoring case.
            // A null other, or a null NumberLastDigits or Holder on other, gives false. The
            // instrument id, mask and security code play no part.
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
