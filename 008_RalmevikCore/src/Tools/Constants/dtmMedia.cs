using Ralmevik.Core.Tools.Constants;

namespace Ralmevik.Core.Tools
{
    /// <summary>
    /// Images of the checkout payment options (checked and unchecked) and the security-code help page.
    /// </summary>
    public static class dtmMedia
    {
        public const string IMAGE_CHECKOUT_APPLE_PAY_CHECK = "ic_checkout_applepay_check";
        public const string IMAGE_CHECKOUT_APPLE_PAY_UNCHECK = "ic_checkout_applepay_uncheck";
        public const string IMAGE_CHECKOUT_PAYPAL_CHECK = "ic_checkout_paypal_check";
        public const string IMAGE_CHECKOUT_PAYPAL_UNCHECK = "ic_checkout_paypal_uncheck";
        public const string IMAGE_CHECKOUT_AFFIRM_CHECK = "ic_checkout_affirm_check";
        public const string IMAGE_CHECKOUT_AFFIRM = "ic_checkout_affirm";

        /// <summary>Where the customer reads about the card security code: the customer care page.</summary>
        public const string CVV_INFO = UrlConstants.CustomerCareServices;
    }
}
