/*
 * Describes the per-environment settings the clients read. These are base URIs for each backend, a
 * default timeout, and app keys, secrets and ids used for setup and for authenticating calls.
 */
namespace Ralmevik.SAL
{
    using System;

    public interface IEnvironmentConfig
    {
        Uri BaseSalesforceUrl { get; }

        /// <summary>
        /// This URI is the base address that NotificationSettingsClient hands to its base class.
        /// </summary>
        Uri BaseBoomiUrl { get; }

        Uri BaseYotpoUrl { get; }

        Uri BaseGoogleMapsUrl { get; }

        TimeSpan DefaultTimeout { get; }

        string UAProductionAppSecret { get; }

        string UAProductionAppKey { get; }

        string UADevelopmentAppSecret { get; }

        string UADevelopmentAppKey { get; }

        string FCMSenderId { get; }

        string EnvironmentName { get; }

        string BundleId { get; }

        string DROIDRaygunAPIKey { get; }

        string IOSRaygunAPIKey { get; }

        /// <summary>
        /// The property name is spelled GoogeMapsApiKey, and implementations and callers must use
        /// that exact spelling.
        /// </summary>
        string GoogeMapsApiKey { get; }

        string BoomiUser { get; }

        string BoomiPassword { get; }

        string GiftCertificateBody { get; }

        string SalesforceClientId { get; }

        string YotpoAppKey { get; }
    }
}
