using System.Collections.Generic;
using System.Linq;
using Ralmevik.Core.Tools;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// Texts of the reward credits row at checkout.
    /// </summary>
    public static class Common
    {
        public static class Localizations
        {
            public static string MY_REWARDS_CHECKOUT => Strings.Redeem;

            public const string MY_REWARDS_CREDITS = "Rewards Credits";

            public const string ACCOUNT_BILLING_CARD_REDACTED = "Card ending in";

            public const string LABEL_SAVEDCARD = " (Saved)";

            public const string CHECKOUT_ORDERREVIEW_CC_EXPIRY = "This card expires {0}.";

            public const string CHECKOUT_ORDERREVIEW_SECURECODE = "Security Code";

            public static string UPDATE_SECURECODE => Strings.Update;
        }
    }

    /// <summary>
    /// Texts of the customer info row of the shipping step.
    /// </summary>
    public static class AppResource
    {
        public const string EditInfoHeader = "Edit Info";

        public const string AdditionalPickupInfoHeader = "Additional Pickup Person";

        public static string BillingAddress => Strings.Set_as_Billing_Address;

        public const string UpdateCreditCard = "Update";

        public const string DismissCreditCardUpdate = "Cancel";

        public const string Payment__c = "CreditCard";

        public const string AmazonPay = "AmazonPay";

        public const string PayPay = "PayPal";
    }
}

namespace Ralmevik.Core.Tools.Extensions
{
    public static class PhoneNumberFormatExtensions
    {
        /// <summary>
        /// The digits of a US phone number in its groups: "6025550199" gives 602, 555, 0199. A number
        /// of another length is one group of its digits.
        /// </summary>
        public static IEnumerable<string> ToPhoneNumberFormattedString(this string phoneNumber)
        {
            var digits = new string((phoneNumber ?? string.Empty).Where(char.IsDigit).ToArray());
            if (digits.Length == 11 && digits[0] == '1')
                digits = digits.Substring(1);
            if (digits.Length != 10)
                return new[] { digits };
            return new[] { digits.Substring(0, 3), digits.Substring(3, 3), digits.Substring(6) };
        }
    }
}
