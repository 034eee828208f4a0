using System;

namespace Ralmevik.SAL
{
    /// <summary>
    /// Dev uses a non-default port on the integration host, its own Boomi password and gift
    /// certificate body, and a longer timeout.
    /// </summary>
    public class DevEnvironment : BaseEnvironmentConfig
    {
        public override Uri BaseBoomiUrl => new Uri("https://integration-dev.example:9444/");
        public override Uri BaseSalesforceUrl => new Uri("https://shop-dev.example/");
        public override string UAProductionAppSecret => "YOUR_UA_PRODUCTION_APP_SECRET";
        public override string UAProductionAppKey => "YOUR_UA_PRODUCTION_APP_KEY";

        public override string FCMSenderId => "YOUR_FCM_SENDER_ID";

        // Raygun integration
        public override string DROIDRaygunAPIKey => "YOUR_ANDROID_RAYGUN_API_KEY";
        public override string IOSRaygunAPIKey => "YOUR_IOS_RAYGUN_API_KEY";

        public override string BoomiPassword => "YOUR_DEV_BOOMI_PASSWORD"; //Dev password

        /// <summary>
        /// Four times the 30 s base default.
        /// </summary>
        public override TimeSpan DefaultTimeout => TimeSpan.FromSeconds(120);

        // There is a different body for the Gift Card certificate request on dev (different cron key)
        public override string GiftCertificateBody => "YOUR_DEV_GIFT_CERTIFICATE_BODY";
    }
}
