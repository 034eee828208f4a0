using System.Collections.Generic;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.Services
{
    /// <summary>
    /// The saved-card cell's calls on the analytics and customer services.
    /// </summary>
    public static class CheckoutCardExtensions
    {
        public static Task<bool> TrackSearchPaymentRemoveCard(this IAnalyticsService analytics, PaymentCard card) =>
            TrackPayment(analytics, "remove_card", card);

        public static Task<bool> TrackSearchPaymentCVVInfo(this IAnalyticsService analytics, PaymentCard card) =>
            TrackPayment(analytics, "cvv_info", card);

        private static Task<bool> TrackPayment(IAnalyticsService analytics, string eventName, PaymentCard card)
        {
            analytics.TrackEvent("checkout_payment", eventName,
                new Dictionary<string, string> { { "card_type", card?.CardType.ToString() } });
            return Task.FromResult(true);
        }

        /// <summary>
        /// The security code is never stored by the service, so updating the card at checkout
        /// reads the saved instrument back to make sure it still stands.
        /// </summary>
        public static Task<CustomerPaymentInstrument> UpdateCreditCard(this ICustomerService customerService, PaymentCard card) =>
            customerService.GetPaymentCardByIdAsync(card.PaymentInstrumentId);
    }
}

namespace Ralmevik.Core.Services
{
    using System.Linq;
    using Ralmevik.Core.Models;

    public static class PaymentCustomerExtensions
    {
        /// <summary>The customer's saved cards as the checkout card form reads them.</summary>
        public static async Task<PaymentCustomer> GetPaymentCustomer(this ICustomerService customerService)
        {
            var result = await customerService.GetPaymentCardsAsync();
            return new PaymentCustomer
            {
                payments = result?.Data?.Select(PaymentCardModel.From).ToArray() ?? new PaymentCardModel[0]
            };
        }

        /// <summary>The last four characters of a card number, or the whole of a shorter one.</summary>
        public static string ToLast4DigitsString(this string cardNumber) =>
            cardNumber == null || cardNumber.Length <= 4 ? cardNumber : cardNumber.Substring(cardNumber.Length - 4);
    }
}
