using Ralmevik.Core.Models;
using Ralmevik.SAL;

namespace Ralmevik.Core.Tools.Extensions
{
    /// <summary>
    /// IEnvironmentConfig has no PayPal settings of its own; PayPalApiService reads them here:
    /// the live API for production, the sandbox for every other environment.
    /// </summary>
    public static class EnvironmentConfigExtensions
    {
        extension(IEnvironmentConfig configuration)
        {
            public PayPalConfig PayPalConfig => new PayPalConfig
            {
                PayPalClientId = "YOUR_PAYPAL_CLIENT_ID",
                PayPalClientSecret = "YOUR_PAYPAL_CLIENT_SECRET",
                PayPalApiBaseUrl = configuration is ProdEnvironment
                    ? "https://api-m.paypal.com"
                    : "https://api-m.sandbox.paypal.com"
            };
        }
    }
}
