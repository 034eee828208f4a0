using System.Collections.Generic;

namespace Ralmevik.iOS.Helpers
{
    /// <summary>
    /// The signed-in environment's app configuration, as key/value entries (the Apple Pay country,
    /// currency and merchant). A key the environment does not set is absent.
    /// </summary>
    public class LoginManager
    {
        public static LoginManager Shared { get; } = new LoginManager();

        public List<EnvAppConfigItem> EnvAppConfig { get; } = new List<EnvAppConfigItem>
        {
            new EnvAppConfigItem { ConfigKey = BrandingKey.APPLE_PAY_COUNTRY_CODE, ConfigValue = "US" },
            new EnvAppConfigItem { ConfigKey = BrandingKey.APPLE_PAY_CURRENCY_CODE, ConfigValue = "USD" },
            new EnvAppConfigItem { ConfigKey = BrandingKey.APPLE_PAY_MERCHANT_IDENTIFIER, ConfigValue = "YOUR_APPLE_PAY_MERCHANT_ID" },
        };
    }

    public class EnvAppConfigItem
    {
        public string ConfigKey { get; set; }
        public string ConfigValue { get; set; }
    }

    /// <summary>
    /// Keys of the environment's app configuration.
    /// </summary>
    public static class BrandingKey
    {
        public const string APPLE_PAY_COUNTRY_CODE = "APPLE_PAY_COUNTRY_CODE";
        public const string APPLE_PAY_CURRENCY_CODE = "APPLE_PAY_CURRENCY_CODE";
        public const string APPLE_PAY_MERCHANT_IDENTIFIER = "APPLE_PAY_MERCHANT_IDENTIFIER";
        public const string APPLE_PAY_APPLICATION_DATA = "APPLE_PAY_APPLICATION_DATA";
    }

    /// <summary>
    /// Payment descriptions the app sends with a device wallet payment.
    /// </summary>
    public static class PlatformConstants
    {
        public const string MasterCardDescription = "MasterCard";
    }

    /// <summary>
    /// The app's alert texts under the names the checkout screens read them by.
    /// </summary>
    public static class StringsProvider
    {
        public static class AppStrings
        {
            public static string _applePayErrorTitle => Ralmevik.Core.Tools.Strings.ApplePay;
            public static string _applePayInvalidAddress => Ralmevik.Core.Tools.Strings.VerifyShippingAddress;
        }
    }
}
