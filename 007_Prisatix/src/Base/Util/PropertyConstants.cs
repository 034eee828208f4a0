/*
 * String keys for agent settings, kept as internal constants. The iOS agent binding looks up
 * APP_ID_PROP and AUTO_START in the app's Info.plist.
 */
using Prisatix.Base.Util;

namespace Prisatix.Base.Util
{
    class PropertyConstants
    {
        internal const string LOG_LEVEL = "DTXLogLevel";
        /// <summary>
        /// The CONFIG and PROP pairs differ only in letter case ("Id"/"ID", "Url"/"URL"). A
        /// case-sensitive lookup such as an Info.plist key therefore finds only the exact spelling.
        /// </summary>
        internal const string APP_ID_CONFIG = "DTXApplicationId";
        internal const string APP_ID_PROP = "DTXApplicationID";
        internal const string BEACON_URL_CONFIG = "DTXBeaconUrl";
        internal const string BEACON_URL_PROP = "DTXBeaconURL";
        internal const string CRASH_REPORTING = "DTXCrashReportingEnabled";
        internal const string INSTANT_CRASH_REPORTING = "DTXInstantCrashReportingEnabled";
        internal const string ALLOW_ANY_CERT = "DTXAllowAnyCert";
        internal const string USER_OPT_IN = "DTXUserOptIn";
        internal const string AUTO_START = "DTXAutoStart";
        internal const string ACTION_TIMEOUT_MILLI = "DTXAutoActionTimeoutMilliseconds";
        internal const string ACTION_MAX_DURATION_MILLI = "DTXAutoActionMaxDurationMilliseconds";
        internal const string INSTRUMENT_AUTO_UA = "DTXInstrumentAutoUserAction";
        internal const string FLAVOR = "DTXFlavor";
        internal const string XAMARIN_HANDLER = "DTXCrashHandlerXamarin";
        internal const string WEB_REQUEST_TIMING = "DTXInstrumentWebRequestTiming";
    }
}
