using Ralmevik.Core.Tools.Extensions;
using Ralmevik.DTO.Enums;

namespace Ralmevik.Core.Tools
{
    /// <summary>The description shown for a card type.</summary>
    public class CardInformation
    {
        public string CardDescription { get; set; }
    }

    /// <summary>
    /// Card facts for the saved-card cell: the card kind, its security code length and its title,
    /// read from the card image helpers (CardTypeExtensions).
    /// </summary>
    public static class CardImageManager
    {
        public static string CardTypeLookUp(CreditCardType cardType) => cardType.ToString();

        /// <summary>American Express codes have 4 digits, the other cards 3.</summary>
        public static int GetCardMaxcvvLength(string cardType) =>
            cardType == CreditCardType.Amex.ToString() ? 4 : 3;

        public static CardInformation GetCardInformation(CreditCardType cardType) =>
            new CardInformation { CardDescription = cardType.GetCardTitle(null) };
    }
}
