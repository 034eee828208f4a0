/*
 * Deep-link addresses under the lesl scheme. The entries containing (?<id>...) or a bracket class
 * are regular expression patterns, not literal links.
 */
namespace Ralmevik.Core.Tools.Constants
{
    public static class NavigationUrls
    {   
        public const string PERKS                      = "lesl://perks";
        public const string STORE_LOCATOR              = "lesl://storelocator";
        public const string TEST_WATER                 = "lesl://testwater";
        public const string MEMBERDEALS                = "lesl://memberdeals";
        public const string HOME                       = "lesl://home";
        public const string POOL_CARE_TIPS             = "lesl://poolcaretips";
        public const string MAINTENANCE_REMINDERS      = "lesl://reminders";
        public const string PRODUCT                    = "lesl://product/\\?id=(?<id>.+)$";
        public const string PRODUCT_BRAND              = "lesl://productbrand/\\?id=(?<id>.+)$";
        public const string PRODUCT_CATEGORY           = "lesl://productcategory/\\?id=(?<id>.+)$";
        /// <summary>
        /// Unnamed group 1 captures the letters and spaces after watertest/.
        /// </summary>
        public const string ACCUBLU_WATER_TEST         = "lesl://watertest/([A-Z|a-z|\\s]+)";


        public static class NavigationSchemes
        {
            public const string Lesl = "lesl";
        }
    }
}
