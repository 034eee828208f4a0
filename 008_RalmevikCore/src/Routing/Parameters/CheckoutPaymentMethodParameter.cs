/*
 * Navigation data for the checkout payment method screen: a payment card and the current checkout
 * step.
 */
using Ralmevik.Core.Tools.Enums;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.Routing.Parameters
{
    public class CheckoutPaymentMethodParameter
    {
        public PaymentCard PaymentCard { get; set; } = null!;
        public CheckoutStep CheckoutStep { get; set; }
    }
}
