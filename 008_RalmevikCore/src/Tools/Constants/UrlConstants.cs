/*
 * Fixed web and store addresses: blog articles for pool problems and care tips, customer care
 * pages, the two app store listings, and a base address for images. Every entry is a complete
 * address with nothing to fill in, except the image base, which expects a path after it.
 */
using Ralmevik.Core.Services;

namespace Ralmevik.Core.Tools.Constants
{
    public static class UrlConstants
    {
        public const string ProblemAlgae                   = "http://www.poolsupplystore.example/blog/pool-care/pool-algae/algae/";
        public const string ProblemCloudyWater             = "http://www.poolsupplystore.example/blog/pool-care/pool-water-balance/how-to-fix-cloudy-water/";
        public const string ProblemScaleAndStain           = "http://www.poolsupplystore.example/blog/dealing-with-scaling-and-staining/";
        public const string TipSelectingTheRightShock      = "http://www.poolsupplystore.example/blog/pool-care/pool-chemicals/choosing-the-right-pool-shock/";
        public const string TipAfterRainStorm              = "http://www.poolsupplystore.example/blog/cleaning-up-after-a-rain-storm/";
        public const string TipHurricanePreparedness       = "http://www.poolsupplystore.example/blog/7-tips-prepare-pool-hurricane/";
        public const string TipFreezingTemperatures        = "http://www.poolsupplystore.example/blog/winter-freeze-a-how-to-when-responding-to-freezing-weather-conditions/";
        public const string TipHotTubCare                  = "http://www.poolsupplystore.example/blog/hot-tub-care/";
        /// <summary>
        /// CustomerCare* entries are full page addresses, and CustomerCareShop is the site root
        /// itself.
        /// </summary>
        public const string CustomerCareReturnPolicy       = "http://www.poolsupplystore.example/app-ourreturnpolicy.htm";
        public const string CustomerCareServices           = "https://www.poolsupplystore.example/service.htm";
        public const string CustomerCareShop               = "https://poolsupplystore.example/";
        public const string CustomerCareAppTerms           = "http://www.poolsupplystore.example/app-mobile-terms.htm";
        public const string CustomerCarePrivacyPolicy      = "http://www.poolsupplystore.example/app-privacyandsecuritypolicies.htm";
        public const string CustomerCareRewardsTerms       = "http://www.poolsupplystore.example/app-terms.htm";
        public const string CustomerCareCaTransport        = "http://www.poolsupplystore.example/app-ca-supply-chain.htm";

        /// <summary>
        /// The market: scheme makes Android open the store app at this package's listing instead of
        /// a browser.
        /// </summary>
        public const string AndroidStoreUrl = "market://details?id=com.example.poolsupplystore.mobile";
        /// <summary>
        /// The itms-apps: scheme opens the listing directly in the App Store app on iOS.
        /// </summary>
        public const string iOSStoreUrl     = "itms-apps://itunes.apple.com/us/app/my-app/id0000000000";

        /// <summary>
        /// It ends with a slash, so a path can be appended as is. For example, appending pool.jpg
        /// yields the base followed by pool.jpg, with no doubled or missing slash.
        /// </summary>
        public const string BaseAmplienceUrl = "https://i8.amplience.net/i/lesl/";
    }
}
