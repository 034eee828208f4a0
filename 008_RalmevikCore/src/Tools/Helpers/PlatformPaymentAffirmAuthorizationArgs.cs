/*
 * Carries a callback that accepts an OrderPaymentCardRequest, fixed at construction because the
 * field is readonly, plus a settable ActionUrl.
 */
using Ralmevik.DTO.Salesforce;
using MvvmCross;
using MvvmCross.Base;
using System;

namespace Ralmevik.Core.Tools.Helpers;

public class PlatformPaymentAffirmAuthorizationArgs
{
    public readonly Action<OrderPaymentCardRequest> OnPlatformAffirmAuthorizationResult;

    /// <summary>The Affirm checkout page to open.</summary>
    public string ActionUrl { get; set; }

    public PlatformPaymentAffirmAuthorizationArgs(Action<OrderPaymentCardRequest> successCallback)
    {
        OnPlatformAffirmAuthorizationResult = successCallback;
    }
}
