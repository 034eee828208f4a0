using System;
using Ralmevik.Core.Models;

namespace Ralmevik.Core.Tools.Helpers
{
    /// <summary>
    /// Args used to retrieve PlatformPaymentAuthorizationArgs from Apple Pay and Google Pay
    /// </summary>
    public class PlatformPaymentAuthorizationArgs
    {
        /// <summary>
        /// Called with the device token once the platform authorizes the payment.
        /// </summary>
        public readonly Action<DevicePaymentToken> OnPlatformAuthorizationResult;

        /// <summary>
        /// Set when the basket has items to ship, so the platform sheet asks for a shipping address.
        /// </summary>
        public bool NeedsShippingInfo { get; set; }

        /// <summary>
        /// The callback is stored once and can not be replaced later.
        /// </summary>
        public PlatformPaymentAuthorizationArgs(Action<DevicePaymentToken> successCallback)
        {
            OnPlatformAuthorizationResult = successCallback;
        }
    }
}
