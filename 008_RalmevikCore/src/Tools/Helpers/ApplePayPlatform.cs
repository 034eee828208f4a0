using MvvmCross;

namespace Ralmevik.Core.Tools.Helpers
{
    /// <summary>Country whose Apple Pay merchant id takes the payment.</summary>
    public enum ApplePayMerchantIdCountry
    {
        US
    }

    /// <summary>What the device can pay with; each platform registers its own.</summary>
    public interface IPlatformDevice
    {
        bool IsApplePaySupport(double amount, bool isTestMode, ApplePayMerchantIdCountry merchantCountry);
    }

    /// <summary>
    /// The platform's services as checkout reads them. Resolving a device no platform registered
    /// throws, which checkout logs and treats as "not supported".
    /// </summary>
    public static class PlatformServiceProvider
    {
        public static IPlatformDevice Device => Mvx.IoCProvider.Resolve<IPlatformDevice>();
    }

    /// <summary>The card processor's settings checkout passes to Apple Pay.</summary>
    public static class AdyenService
    {
        /// <summary>Test mode unless the app is set to the live environment.</summary>
        public static bool IsTestMode { get; set; } = true;
    }
}
