using System;
using System.Runtime.CompilerServices;

namespace Ralmevik.SAL.Environments
{
    /// <summary>
    /// Raptor Env Config (Dev)
    /// </summary>
    /// <seealso cref="BaseEnvironmentConfig" />
    public class RaptorEnvironment : BaseEnvironmentConfig
    {
        /// <summary>
        /// Gets the base boomi URL.
        /// </summary>
        /// <value>
        /// The base boomi URL.
        /// </value>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Uri BaseBoomiUrl => new Uri($"https://store-{Env}.integration.example/");

        /// <summary>
        /// Gets the base salesforce URL.
        /// </summary>
        /// <value>
        /// The base salesforce URL.
        /// </value>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Uri BaseSalesforceUrl => new Uri("https://site-dev.storefront.example/s/MainStore");

        /// <summary>
        /// Gets the base demandware URL.
        /// </summary>
        /// <value>
        /// The base demandware URL.
        /// </value>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Uri BaseDemandwareUrl => new Uri("https://admin-dev.storefront.example/s/to_MainStore/dw/");

        /// <summary>
        /// Gets the ua production application secret.
        /// </summary>
        /// <value>
        /// The ua production application secret.
        /// </value>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string UAProductionAppSecret => "<ua-dev-app-secret>";

        /// <summary>
        /// Gets the ua production application key.
        /// </summary>
        /// <value>
        /// The ua production application key.
        /// </value>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string UAProductionAppKey => "<ua-dev-app-key>";

        /// <summary>
        /// Gets the Firebase Cloud Messaging sender ID.
        /// </summary>
        /// <remarks>
        /// This may not need to be secure.
        /// </remarks>
        /// <value>
        /// The fcm sender identifier.
        /// </value>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string FCMSenderId => "<fcm-sender-id>";

        /// <summary>
        /// Gets the droid raygun API key.
        /// </summary>
        /// <value>
        /// The droid raygun API key.
        /// </value>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string DROIDRaygunAPIKey => "";

        /// <summary>
        /// Gets the iOS raygun API key.
        /// </summary>
        /// <value>
        /// The ios raygun API key.
        /// </value>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string IOSRaygunAPIKey => "";

        /// <summary>
        /// Boomi already has this for use in connecting
        /// </summary>
        /// <value>
        /// The boomi password.
        /// </value>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string BoomiPassword => "<boomi-password>";

        /// <summary>
        /// Gets the default timeout.
        /// </summary>
        /// <value>
        /// The default timeout.
        /// </value>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override TimeSpan DefaultTimeout => new TimeSpan(0, 0, 180);

        /// <summary>
        /// Gets the gift certificate body.
        /// </summary>
        /// <value>
        /// The gift certificate body.
        /// </value>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GiftCertificateBody => "850474968";

        /// <summary>
        /// Gets the base bloom reach search suggestion URL.
        /// </summary>
        /// <value>
        /// The base bloom reach search suggestion URL.
        /// </value>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Uri BaseBloomReachSearchSuggestionUrl => new Uri("https://core.dxpapi.com/api/v1/suggest/");

        /// <summary>
        /// Gets the base bloom reach best sellers URL.
        /// </summary>
        /// <value>
        /// The base bloom reach best sellers URL.
        /// </value>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Uri BaseBloomReachBestSellersUrl => new Uri("https://core.dxpapi.com/api/v1/core/");

        /// <summary>
        /// Gets the base bloom reach product search URL.
        /// </summary>
        /// <value>
        /// The base bloom reach product search URL.
        /// </value>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Uri BaseBloomReachProductSearchUrl => new Uri("https://core.dxpapi.com/api/v1/core/");
    }
}
