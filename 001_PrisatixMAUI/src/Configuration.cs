/*
 * Collects agent start-up settings, either from explicit constructor arguments or from a
 * dictionary of DTX-prefixed keys, and exposes them through get-only properties. Both paths also
 * build an IOSConfiguration from the crash-reporting flag; the dictionary path adds the key user
 * action name, while the argument path passes null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Prisatix.MAUI
{
    public class ConfigurationBuilder
    {
        private string BeaconUrl;
        private string ApplicationId;
        /// <summary>
        /// Defaults: debug logging and instant crash reporting off; crash reporting, user opt-in
        /// and certificate validation on.
        /// </summary>
        private bool DebugLogging = false;
        private bool CrashReporting = true;
        private bool InstantCrashReporting = false;
        private bool UserOptIn = true;
        private bool CertificateValidation = true;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConfigurationBuilder(string BeaconUrl, string ApplicationId)
        {

        }
    }

    /// <summary>
    /// Start-up settings passed to IPrisatix.Start. Every field is readonly, so changing a setting
    /// means building a new Configuration.
    /// </summary>
    public class Configuration
    {
        private readonly string beaconUrl;
        private readonly string applicationId;
        private readonly bool debugLogging;
        private readonly bool crashReporting;
        private readonly bool instantCrashReporting;
        private readonly bool userOptIn;
        private readonly bool certificateValidation;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Configuration(string ApplicationId, string BeaconUrl, bool UserOptIn, bool DebugLogging, bool CrashReporting, bool CertificateValidation)
        {
            this.ApplicationId = ApplicationId;
            this.BeaconUrl = BeaconUrl;
            this.UserOptIn = UserOptIn;
            this.DebugLogging = DebugLogging;
            this.CrashReporting = CrashReporting;
            this.CertificateValidation = CertificateValidation;
            // The argument path has no key user action name, so null goes to IOSConfiguration.
            this.IOSConfiguration = new IOSConfiguration(CrashReporting, null);
        }
        /// <summary>
        /// DEPRECATED.
        /// Instant crash reporting is deprecated. Please use <see cref="Configuration(string, string, bool, bool, bool, bool)"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Obsolete("Instant crash reporting is deprecated. Please use the Configuration that does not include the InstantCrashReporting parameter.")]
        public Configuration(string ApplicationId, string BeaconUrl, bool UserOptIn, bool DebugLogging, bool CrashReporting, bool InstantCrashReporting, bool CertificateValidation)
            : this(ApplicationId, BeaconUrl, UserOptIn, DebugLogging, CrashReporting, CertificateValidation)
        {

        }

        /// <summary>
        /// Reads the settings from the configuration keys (DTXApplicationId, DTXBeaconUrl, ...). A
        /// key left out keeps the default ConfigurationBuilder names.
        /// </summary>
        public Configuration(Dictionary<string, object> properties)
        {
            this.ApplicationId = GetString(properties, "DTXApplicationId");
            this.BeaconUrl = GetString(properties, "DTXBeaconUrl");
            this.UserOptIn = GetBool(properties, "DTXUserOptIn", true);
            // Debug logging is on only when DTXLogLevel reads "debug" in any letter case; a
            // missing key gives null, which Equals treats as false.
            this.DebugLogging = "debug".Equals(GetString(properties, "DTXLogLevel"), StringComparison.OrdinalIgnoreCase);
            this.CrashReporting = GetBool(properties, "DTXCrashReportingEnabled", true);
            // The key names the opposite setting, so it is inverted: DTXAllowAnyCert true gives
            // CertificateValidation false, and a missing key gives true.
            this.CertificateValidation = !GetBool(properties, "DTXAllowAnyCert", false);
            this.IOSConfiguration = new IOSConfiguration(CrashReporting, GetString(properties, "DTXKeyUserActionName"));
        }

        private static string GetString(Dictionary<string, object> properties, string key)
        {
            // A missing key and a key holding null both give null; any other value is turned into
            // text with ToString, so the number 5 becomes "5".
            return properties.TryGetValue(key, out var value) && value != null ? value.ToString() : null;
        }

        private static bool GetBool(Dictionary<string, object> properties, string key, bool defaultValue)
        {
            // Missing or null keys fall back to defaultValue; otherwise Convert.ToBoolean decides,
            // so "True" or a non-zero number gives true, while a string such as "yes" throws
            // FormatException.
            return properties.TryGetValue(key, out var value) && value != null ? Convert.ToBoolean(value) : defaultValue;
        }

        public string BeaconUrl { [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public string ApplicationId { [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public bool DebugLogging { [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public bool CrashReporting { [MethodImpl(MethodImplOptions.NoInlining)] get; }
        /// <returns> always false as instant crash reporting is deprecated </returns>
        [Obsolete("Instant crash reporting is deprecated. The value will always be false.")]
        public bool InstantCrashReporting { [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public bool UserOptIn { [MethodImpl(MethodImplOptions.NoInlining)] get; }
        public bool CertificateValidation { [MethodImpl(MethodImplOptions.NoInlining)] get; }
        /// <summary>
        /// Built by each constructor; the obsolete one gets it through the constructor it chains
        /// to.
        /// </summary>
        public IOSConfiguration IOSConfiguration { get; }
    }
}
