using System;
using Ralmevik.SAL;

namespace Ralmevik
{
    /// <summary>
    /// QA: the test integration and shop hosts. Chosen by AppConfig (Settings.Environment = "QAEnvironment"; Prod when unset).
    /// </summary>
    public class QAEnvironment : BaseEnvironmentConfig
    {
        public override Uri BaseBoomiUrl => new Uri("https://integration-qa.example/");
        public override Uri BaseSalesforceUrl => new Uri("https://shop-qa.example/");
        public override string UAProductionAppSecret => "YOUR_UA_PRODUCTION_APP_SECRET";
        public override string UAProductionAppKey => "YOUR_UA_PRODUCTION_APP_KEY";

        public override string FCMSenderId => "YOUR_FCM_SENDER_ID";

        // Raygun integration
        public override string DROIDRaygunAPIKey => "YOUR_ANDROID_RAYGUN_API_KEY";
        public override string IOSRaygunAPIKey => "YOUR_IOS_RAYGUN_API_KEY";
    }
}
