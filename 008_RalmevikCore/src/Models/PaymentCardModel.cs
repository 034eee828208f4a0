using System.Linq;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.Models
{
    /// <summary>
    /// A card as the checkout card form passes it on: its type, expiry ("MM-yyyy"), masked
    /// number, whether it is the primary card and whether it is saved to the account.
    /// </summary>
    public class PaymentCardModel
    {
        public string cardType { get; set; }
        public string expirationDate { get; set; }
        public string maskedCardNumber { get; set; }
        public bool primary { get; set; }
        public bool saveAccount { get; set; }
        public string Id { get; set; }

        /// <summary>A card saved on the account.</summary>
        public static PaymentCardModel From(CustomerPaymentInstrument instrument) => new PaymentCardModel
        {
            cardType = instrument.PaymentCard?.CardType.ToString(),
            expirationDate = instrument.PaymentCard == null ? null
                : $"{instrument.PaymentCard.ExpirationMonth:00}-{instrument.PaymentCard.ExpirationYear}",
            maskedCardNumber = instrument.PaymentCard?.MaskedNumber,
            primary = instrument.PrimaryFlag,
            saveAccount = true,
            Id = instrument.PaymentInstrumentId
        };
    }

    /// <summary>The customer's saved cards.</summary>
    public class PaymentCustomer
    {
        public PaymentCardModel[] payments { get; set; }
    }
}
