/*
 * Per-environment settings: IEnvironmentConfig is what BaseClient reads, and BaseEnvironmentConfig
 * supplies shared values while leaving the service URLs, the Raygun and UA production keys and
 * FCMSenderId abstract. Derived classes such as DevEnvironment override those abstract members and
 * any virtual ones they need, like DefaultTimeout and BoomiPassword.
 */
using System;

namespace Ralmevik.SAL
{
    public interface IEnvironmentConfig
    {
        TimeSpan DefaultTimeout { get; }
        string EnvironmentName { get; }
        string BundleId { get; }

        Uri BaseBoomiUrl { get; }
        Uri BaseSalesforceUrl { get; }
        Uri BaseGoogleMapsUrl { get; }
        Uri BaseYotpoUrl { get; }

        string DROIDRaygunAPIKey { get; }
        string IOSRaygunAPIKey { get; }

        string UAProductionAppSecret { get; }
        string UAProductionAppKey { get; }
        string FCMSenderId { get; }
        string GoogeMapsApiKey { get; }
        string BoomiUser { get; }
        string BoomiPassword { get; }

        string UADevelopmentAppSecret { get; }
        string UADevelopmentAppKey { get; }

        string SalesforceClientId { get; }
        string GiftCertificateBody { get; }
        string YotpoAppKey { get; }
    }

    public abstract class BaseEnvironmentConfig : IEnvironmentConfig
    {
        /// <summary>
        /// BaseClient applies this as the Flurl timeout; DevEnvironment raises it to 120 seconds.
        /// </summary>
        public virtual TimeSpan DefaultTimeout => TimeSpan.FromSeconds(30);
        /// <summary>
        /// This is the runtime type name, so a DevEnvironment instance reports "DevEnvironment".
        /// </summary>
        public string EnvironmentName => GetType().Name;
        public string BundleId => "com.example.poolapp";

        public abstract Uri BaseSalesforceUrl { get; }
        public abstract Uri BaseBoomiUrl { get; }
        /// <summary>
        /// Non-virtual members such as this URL, BundleId, GoogeMapsApiKey and BaseYotpoUrl are the
        /// same in every environment and cannot be overridden.
        /// </summary>
        public Uri BaseGoogleMapsUrl => new Uri("https://maps.googleapis.com/maps/api/");

        /* Google Maps*/
        public string GoogeMapsApiKey => "YOUR_GOOGLE_MAPS_API_KEY";

        public abstract string DROIDRaygunAPIKey { get; }
        public abstract string IOSRaygunAPIKey { get; }

        /// <summary>
        /// Virtual members have shared defaults that an environment may replace, as DevEnvironment
        /// does for BoomiPassword and GiftCertificateBody.
        /// </summary>
        public virtual string BoomiUser => "YOUR_BOOMI_USER";

        public virtual string BoomiPassword => "YOUR_BOOMI_PASSWORD"; //Prod password
        public abstract string UAProductionAppSecret { get; }
        public abstract string UAProductionAppKey { get; }
        public virtual string UADevelopmentAppSecret => "YOUR_UA_DEVELOPMENT_APP_SECRET";
        public virtual string UADevelopmentAppKey => "YOUR_UA_DEVELOPMENT_APP_KEY";
        public abstract string FCMSenderId { get; }

        public virtual string SalesforceClientId => "YOUR_SALESFORCE_CLIENT_ID";

        public virtual string GiftCertificateBody => "YOUR_GIFT_CERTIFICATE_BODY";

        // Yotpo environments
        public Uri BaseYotpoUrl => new Uri("https://api.yotpo.com/");

        public virtual string YotpoAppKey => "YOUR_YOTPO_APP_KEY";
    }

}
