/*
 * Maps a card type to an image resource name and a display title, and formats a stored card's
 * expiry for display. Apple Pay and MasterCard titles use localized strings, and other types fall
 * back to the enum member name.
 */
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.Tools.Extensions
{
    public static class CardTypeExtensions
    {
        public static string GetCardImage(this CreditCardType cardType)
        {
            // Any type not listed here, including none or unknown values, gets the placeholder
            // card image.
            var image = cardType switch
            {
                CreditCardType.Visa => "ic_visa",
                CreditCardType.MasterCard => "ic_mastercard",
                CreditCardType.Amex => "ic_amex",
                CreditCardType.Discover => "ic_discover",
                CreditCardType.ApplePay => "ic_applepay",
                _ => "ic_placeholdercard"
            };

            return image;
        }

        public static string GetCardTitle(this CreditCardType cardType, string numberLastDigits)
        {
            //Apple Pay displays no digits
            if (cardType == CreditCardType.ApplePay)
            {
                return Strings.ApplePay;
            }

            //We have no digits (errggg)
            if (string.IsNullOrEmpty(numberLastDigits))
            {
                // Only MasterCard uses its localized name, and every other type prints its enum
                // name as is, so Visa shows as "Visa".
                return cardType == CreditCardType.MasterCard ? Strings.MasterCard : cardType.ToString();
            }

            //have digits (finally)
            return cardType == CreditCardType.MasterCard
                ? Strings.MasterCard + " ••••" + numberLastDigits
                : $"{cardType} ••••{numberLastDigits}";
        }

        public static string ExpirationDisplayString(this PaymentCard paymentCard)
        {
            // Both parts zero means no expiry is known and gives an empty string; one zero part
            // still formats. Month 3 and year 27 give "<ExpirationDate> 3/27", because the month
            // is not zero-padded.
            return paymentCard.ExpirationMonth == 0 && paymentCard.ExpirationYear == 0
                ? string.Empty
                : $"{Strings.ExpirationDate} {paymentCard.ExpirationMonth}/{paymentCard.ExpirationYear}";
        }
    }
}
