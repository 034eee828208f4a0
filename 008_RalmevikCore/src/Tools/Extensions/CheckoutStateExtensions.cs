using System.Globalization;
using System.Threading.Tasks;
using MvvmCross;
using Newtonsoft.Json;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models.ModelState;

namespace Ralmevik.Core.Tools.Extensions
{
    /// <summary>
    /// What PayPalApiService asks of the checkout state before it creates a PayPal order.
    /// </summary>
    public static class CheckoutStateExtensions
    {
        /// <summary>
        /// Replaces the checkout basket with the shop's current copy of it.
        /// </summary>
        public static async Task ReadFromServerAsync(this IModelState<CheckoutState> checkoutState)
        {
            if (checkoutState.State == null)
                checkoutState.State = new CheckoutState();

            checkoutState.State.Basket = await Mvx.IoCProvider.Resolve<IBasketService>().GetCurrentBasketAsync();
        }

        /// <summary>
        /// The PayPal order body for the checkout basket: one purchase unit of its order total.
        /// </summary>
        public static Task<string> GetToken(this IModelState<CheckoutState> checkoutState)
        {
            var basket = checkoutState.State?.Basket;
            var order = new
            {
                intent = "CAPTURE",
                purchase_units = new[]
                {
                    new
                    {
                        reference_id = basket?.BasketId,
                        amount = new
                        {
                            currency_code = basket?.Currency ?? "USD",
                            value = (basket?.OrderTotal ?? 0).ToString("0.00", CultureInfo.InvariantCulture)
                        }
                    }
                }
            };

            return Task.FromResult(JsonConvert.SerializeObject(order));
        }
    }
}
