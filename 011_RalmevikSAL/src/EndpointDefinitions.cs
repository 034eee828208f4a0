/*
 * Static catalogue of endpoints, each pairing a base route, a resource path and an API version
 * that BaseClient's hooks turn into request paths. Routes under ws/rest leave APIVersion empty and
 * write any version into the resource, as in appLaunch/v2. The shop and data routes carry v20_4
 * separately, and the last three have no base route and use v1. Every entry is a shared static
 * instance, so all clients read the same objects.
 */
using System;
using Ralmevik.DTO;

namespace Ralmevik.SAL
{
    public static class EndpointDefinitions
    {
        /// <summary>
        /// BoomiBaseRoute ends with a slash and BoomiBaseOmniRoute does not; joining each to a
        /// resource is left to AssemblePathSegments.
        /// </summary>
        private static string BoomiBaseRoute = "ws/rest/Mobile/";
        private static string BoomiBaseOmniRoute = "ws/rest/Omni";

        public static EndpointDefinition AppLaunch = new EndpointDefinition(BoomiBaseRoute, "appLaunch/v2", string.Empty);
        public static EndpointDefinition PoolSurfaces = new EndpointDefinition(BoomiBaseRoute, "poolSurfaces/v1", string.Empty);
        public static EndpointDefinition PoolTypes = new EndpointDefinition(BoomiBaseRoute, "poolTypes/v1", string.Empty);
        public static EndpointDefinition PoolSanitizers = new EndpointDefinition(BoomiBaseRoute, "poolSanitizers/v1", string.Empty);
        public static EndpointDefinition Brands = new EndpointDefinition(BoomiBaseRoute, "brands/v1", string.Empty);
        public static EndpointDefinition MemberDeals = new EndpointDefinition(BoomiBaseRoute, "memberDeals/v1", string.Empty);

        public static EndpointDefinition PoolProfile = new EndpointDefinition(BoomiBaseRoute, "poolProfile/v1", string.Empty); 
        public static EndpointDefinition PoolProfiles = new EndpointDefinition(BoomiBaseRoute, "poolProfiles/v1", string.Empty); 

        public static EndpointDefinition Rewards = new EndpointDefinition(BoomiBaseRoute, "memberRewards/v1", string.Empty);

        public static EndpointDefinition HomeV4 = new EndpointDefinition(BoomiBaseRoute, "home/v4",string.Empty);

        public static EndpointDefinition Transaction = new EndpointDefinition(BoomiBaseRoute, "transaction/v1",string.Empty);

        /// <summary>
        /// The only resource here that ends in a slash and has no version segment.
        /// </summary>
        public static EndpointDefinition AppVersion = new EndpointDefinition(BoomiBaseRoute, "Version/",string.Empty);

        public static EndpointDefinition TreatmentPlanPdf = new EndpointDefinition(BoomiBaseRoute, "waterTestPDF/v1",string.Empty);

        public static EndpointDefinition WaterTestHistory = new EndpointDefinition(BoomiBaseRoute, "waterTesting/history/v2",string.Empty);
        public static EndpointDefinition WaterTesting = new EndpointDefinition(BoomiBaseRoute, "waterTesting/v2",string.Empty);

        public static EndpointDefinition NotificationSettings = new EndpointDefinition(BoomiBaseRoute, "notifications/v1",string.Empty);
        public static EndpointDefinition Devices = new EndpointDefinition(BoomiBaseRoute, "devices/v1", string.Empty);

        /// <summary>
        /// Uses BoomiBaseOmniRoute, while LoyaltyGetPerksHistory below uses BoomiBaseRoute.
        /// </summary>
        public static EndpointDefinition LoyaltyGetPerks = new EndpointDefinition(BoomiBaseOmniRoute, "Loyalty/GetPerksProfile", string.Empty);
        public static EndpointDefinition LoyaltyGetPerksHistory = new EndpointDefinition(BoomiBaseRoute, "Loyalty/GetPerksHistory", string.Empty);
        /// <summary>
        /// Static fields initialize in textual order, so these routes must stay above the endpoints
        /// that use them; if moved below, those endpoints would capture null.
        /// </summary>
        private static string SalesforceBaseRoute = "s/lpm_site/dw/shop";
        private static string SalesforceDataRoute = "s/-/dw/data";

        /// <summary>
        /// Shop endpoints keep the version apart from the resource, so the single value v20_4
        /// applies across all of them.
        /// </summary>
        public static EndpointDefinition Baskets = new EndpointDefinition(SalesforceBaseRoute, "baskets", "v20_4");
        public static EndpointDefinition Customers = new EndpointDefinition(SalesforceBaseRoute, "customers", "v20_4");
        public static EndpointDefinition CustomersAuth = new EndpointDefinition(SalesforceBaseRoute, "customers/auth", "v20_4");
        public static EndpointDefinition Stores = new EndpointDefinition(SalesforceBaseRoute, "stores", "v20_4");
        public static EndpointDefinition Categories = new EndpointDefinition(SalesforceBaseRoute, "categories", "v20_4");
        public static EndpointDefinition SalesforceOrders = new EndpointDefinition(SalesforceBaseRoute, "orders", "v20_4");
        public static EndpointDefinition Promotions = new EndpointDefinition(SalesforceBaseRoute, "promotions", "v20_4");
        public static EndpointDefinition Products = new EndpointDefinition(SalesforceBaseRoute, "products", "v20_4");
        public static EndpointDefinition ProductSearch = new EndpointDefinition(SalesforceBaseRoute, "product_search", "v20_4");
        public static EndpointDefinition ProductList = new EndpointDefinition(SalesforceBaseRoute, "product_lists", "v20_4");
        public static EndpointDefinition SearchSuggestion = new EndpointDefinition(SalesforceBaseRoute, "search_suggestion", "v20_4");
        public static EndpointDefinition OrderSearch = new EndpointDefinition(SalesforceBaseRoute, "order_search", "v20_4");
        public static EndpointDefinition GiftCertificate = new EndpointDefinition(SalesforceBaseRoute, "gift_certificate", "v20_4");
        public static EndpointDefinition ContentAssets = new EndpointDefinition(SalesforceBaseRoute, "content", "v20_4");
        /// <summary>
        /// Slot setups are read through the data API of the same site.
        /// </summary>
        public static EndpointDefinition SlotConfigurationSearch = new EndpointDefinition(SalesforceDataRoute, "sites/lpm_site/slot_configuration_search", "v20_4");
        /// <summary>
        /// Like SlotConfigurationSearch, this uses the data route with a resource under
        /// sites/lpm_site.
        /// </summary>
        public static EndpointDefinition Slots = new EndpointDefinition(SalesforceDataRoute, "sites/lpm_site/slots", "v20_4");

        /// <summary>
        /// With an empty BaseUrl, only the resource and v1 set these three apart; the host they
        /// reach depends on the client that uses them.
        /// </summary>
        public static EndpointDefinition ProductReviews = new EndpointDefinition(string.Empty, "products", "v1");
        public static EndpointDefinition Place = new EndpointDefinition(string.Empty, "place", "v1");
        public static EndpointDefinition PlaceGeocode = new EndpointDefinition(string.Empty, "geocode", "v1");

        /// <summary>
        /// Instances are shared through the static fields above and have public setters, so
        /// changing a property on one changes it for every client that uses that endpoint.
        /// </summary>
        public class EndpointDefinition
        {
            public EndpointDefinition(string baseUrl, string resource, string apiVersion)
            {
                BaseUrl = baseUrl;
                APIVersion = apiVersion;
                Resource = resource;
            }

            public string BaseUrl { get; set; }
            public string APIVersion { get; set; }
            public string Resource { get; set; }
        }
    }
}
