/*
 * Checkout stages declared from Cart to OrderSummary, with implicit values 0 to 6.
 */
namespace Ralmevik.Core.Tools.Enums
{
    public enum CheckoutStep
    {
        Cart,
        Login,
        ContactAndPickupPerson,
        ShippingAddress,
        BillingAddress,
        PaymentMethod,
        OrderSummary
    }
}
