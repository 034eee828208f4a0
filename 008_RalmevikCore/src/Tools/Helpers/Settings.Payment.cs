using Ralmevik.DTO.Salesforce;
using Xamarin.Essentials;

namespace Ralmevik.Core.Tools.Helpers
{
    /// <summary>
    /// The card chosen at checkout: its first and last digits and the preferred payment method,
    /// kept in Preferences like the other settings.
    /// </summary>
    public static partial class Settings
    {
        public static string CardFirstFour
        {
            get => Preferences.Get(nameof(CardFirstFour), string.Empty);
            set => Preferences.Set(nameof(CardFirstFour), value);
        }

        public static string CardLastFour
        {
            get => Preferences.Get(nameof(CardLastFour), string.Empty);
            set => Preferences.Set(nameof(CardLastFour), value);
        }

        public static string PreferredPaymentMethod
        {
            get => Preferences.Get(nameof(PreferredPaymentMethod), string.Empty);
            set => Preferences.Set(nameof(PreferredPaymentMethod), value);
        }

        /// <summary>Keeps the digits of the card paying for the order.</summary>
        public static System.Threading.Tasks.Task SetPaymentDetails(PaymentCard card)
        {
            CardLastFour = card?.NumberLastDigits ?? string.Empty;
            CardFirstFour = card?.CardFirstFour ?? string.Empty;
            return System.Threading.Tasks.Task.CompletedTask;
        }
    }
}
