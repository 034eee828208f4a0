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
        public override Uri BaseBoomiUrl { [MethodImpl(MethodImplOptions.NoInlining)] get => new Uri($"https://store-{Env}.integration.example/"); }

        /// <summary>
        /// Gets the base salesforce URL.
        /// </summary>
        /// <value>
        /// The base salesforce URL.
        /// </value>
        public override Uri BaseSalesforceUrl { [MethodImpl(MethodImplOptions.NoInlining)] get => new Uri("https://site-dev.storefront.example/s/MainStore"); }

        /// <summary>
        /// Gets the base demandware URL.
        /// </summary>
        /// <value>
        /// The base demandware URL.
        /// </value>
        public override Uri BaseDemandwareUrl { [MethodImpl(MethodImplOptions.NoInlining)] get => new Uri("https://admin-dev.storefront.example/s/to_MainStore/dw/"); }

        /// <summary>
        /// Gets the ua production application secret.
        /// </summary>
        /// <value>
        /// The ua production application secret.
        /// </value>
        public override string UAProductionAppSecret { [MethodImpl(MethodImplOptions.NoInlining)] get => "<ua-dev-app-secret>"; }

        /// <summary>
        /// Gets the ua production application key.
        /// </summary>
        /// <value>
        /// The ua production application key.
        /// </value>
        public override string UAProductionAppKey { [MethodImpl(MethodImplOptions.NoInlining)] get => "<ua-dev-app-key>"; }

        /// <summary>
        /// Gets the Firebase Cloud Messaging sender ID.
        /// </summary>
        /// <remarks>
        /// This may not need to be secure.
        /// </remarks>
        /// <value>
        /// The fcm sender identifier.
        /// </value>
        public override string FCMSenderId { [MethodImpl(MethodImplOptions.NoInlining)] get => "<fcm-sender-id>"; }

        /// <summary>
        /// Gets the droid raygun API key.
        /// </summary>
        /// <value>
        /// The droid raygun API key.
        /// </value>
        public override string DROIDRaygunAPIKey { [MethodImpl(MethodImplOptions.NoInlining)] get => ""; }

        /// <summary>
        /// Gets the iOS raygun API key.
        /// </summary>
        /// <value>
        /// The ios raygun API key.
        /// </value>
        public override string IOSRaygunAPIKey { [MethodImpl(MethodImplOptions.NoInlining)] get => ""; }

        /// <summary>
        /// Boomi already has this for use in connecting
        /// </summary>
        /// <value>
        /// The boomi password.
        /// </value>
        public override string BoomiPassword { [MethodImpl(MethodImplOptions.NoInlining)] get => "<boomi-password>"; }

        /// <summary>
        /// Gets the default timeout.
        /// </summary>
        /// <value>
        /// The default timeout.
        /// </value>
        public override TimeSpan DefaultTimeout { [MethodImpl(MethodImplOptions.NoInlining)] get => new TimeSpan(0, 0, 180); }

        /// <summary>
        /// Gets the gift certificate body.
        /// </summary>
        /// <value>
        /// The gift certificate body.
        /// </value>
        public override string GiftCertificateBody { [MethodImpl(MethodImplOptions.NoInlining)] get => "850474968"; }

        /// <summary>
        /// Gets the base bloom reach search suggestion URL.
        /// </summary>
        /// <value>
        /// The base bloom reach search suggestion URL.
        /// </value>
        public override Uri BaseBloomReachSearchSuggestionUrl { [MethodImpl(MethodImplOptions.NoInlining)] get => new Uri("https://core.dxpapi.com/api/v1/suggest/"); }

        /// <summary>
        /// Gets the base bloom reach best sellers URL.
        /// </summary>
        /// <value>
        /// The base bloom reach best sellers URL.
        /// </value>
        public override Uri BaseBloomReachBestSellersUrl { [MethodImpl(MethodImplOptions.NoInlining)] get => new Uri("https://core.dxpapi.com/api/v1/core/"); }

        /// <summary>
        /// Gets the base bloom reach product search URL.
        /// </summary>
        /// <value>
        /// The base bloom reach product search URL.
        /// </value>
        public override Uri BaseBloomReachProductSearchUrl { [MethodImpl(MethodImplOptions.NoInlining)] get => new Uri("https://core.dxpapi.com/api/v1/core/"); }
    }
}
