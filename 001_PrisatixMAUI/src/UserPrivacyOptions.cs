using System.Runtime.CompilerServices;

namespace Prisatix.MAUI
{
    /// <summary>
    /// Enum for defining Prisatix Data Capturing Level.
    /// </summary>
    public enum DataCollectionLevel
    {
        /// <summary>
        /// Data collection disabled (E.g.: after the user revokes permission).
        /// </summary>
        Off,

        /// <summary>
        /// Basic data collection (hardware, performance metrics, no user data, no crashes).
        /// </summary>
        Performance,

        /// <summary>
        /// User behavior (performance and all user related activities, such as actions, crashes, etc.).
        /// </summary>
        UserBehavior,
    }

    /// <summary>
    /// Pairs a DataCollectionLevel with a separate crash-reporting opt-in. They are independent
    /// parameters, and nothing in this type ties one to the other.
    /// </summary>
    public class UserPrivacyOptions
    {
        private DataCollectionLevel dataCollectionLevel;
        private bool crashReportingOptedIn;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UserPrivacyOptions(DataCollectionLevel DataCollectionLevel, bool CrashReportingOptedIn)
        {
            this.dataCollectionLevel = DataCollectionLevel;
            this.crashReportingOptedIn = CrashReportingOptedIn;
        }

        public DataCollectionLevel DataCollectionLevel { get { return dataCollectionLevel; } [MethodImpl(MethodImplOptions.NoInlining)] set { dataCollectionLevel = value; } }
        public bool CrashReportingOptedIn { get { return crashReportingOptedIn; } [MethodImpl(MethodImplOptions.NoInlining)] set { crashReportingOptedIn = value; } }
    }
}
