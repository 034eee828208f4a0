/*
 * Holds shared string and number constants for the service layer, grouped into nested static
 * classes: validation error codes, HTTP header names, a MIME type, query parameter names, a
 * product batch limit and a path segment. They are compile-time constants, so any change needs the
 * code that uses them to be recompiled.
 */
namespace Ralmevik.SAL
{
    public static class Constants
    {
        public static class Errors
        {
            public const string ValidationUnique = "validation.unique";
            public const string ValidationRelateOnly = "validation.relate_only";
            public const string ValidationRequired = "validation.required";
        }

        public static class Headers
        {
            public const string DEVICE_ID_HEADER = "DEVICE_ID";
            public const string Etag = "Etag";
            public const string Authorization = "Authorization";
            public const string Link = "Link";
            public const string MinorVersion = "MinorVersion";
            /// <summary>
            /// The constant is called MajorVersion, but the header it names is Api-Version, while
            /// MinorVersion is sent under its own name.
            /// </summary>
            public const string MajorVersion = "Api-Version";
            public const string ChannelId = "x-channel-id";
        }

        public static class MimeTypes
        {
            public const string ApplicationJson = "application/json";
        }

        public static class Parameters
        {
            /// <summary>
            /// These values are the wire names of query parameters, so changing one changes the
            /// request the server receives.
            /// </summary>
            public const string PageStartIndex = "page_start_index";
            public const string PoolProfileId = "pool_profile_id";
            public const string PageTotal = "page_total";
            public const string TransactionId = "transaction_id";
            public const string StartDate = "start_date";
            public const string EndDate = "end_date";
            public const string MyStoreId = "my_store_id";
            public const string Location = "location";
            public const string Radius = "radius";
            public const string Latitude = "latitude";
            public const string Longitude = "longitude";
            public const string Id = "id";
            public const string Version = "version";
            public const string ResultsId = "results_id";
            /// <summary>
            /// The wire keys here are short: StoreId is sent as sid and DeliveryMethod as dm, so a
            /// URL shows a key that differs from the constant's name.
            /// </summary>
            public const string StoreId = "sid";
            public const string DeliveryMethod = "dm";
        }

        public static class Products
        {
            /// <summary>
            /// An upper bound on product ids per expand call. A caller that batches 50 ids by this
            /// limit would send three calls of 24, 24 and 2.
            /// </summary>
            public const int MaxNumberOfProductsPerExpandCall = 24;
        }

        public static class Segments
        {
            public const string Password = "Password";
        }
    }
}
