/*
 * Implements the agent calls on top of the native iOS agent. Most methods forward to the shared
 * DTXState singleton. Startup sets up the native agent from a Configuration, may register the
 * managed crash listener, and may open a key user action. Info.plist values decide whether a
 * native configuration and auto-start exist. Actions and web request timings are returned wrapped
 * in ActionBinding and WebRequestTimingBinding.
 */
using Prisatix.Base.Util;
using Foundation;
using Prisatix.MAUI.Binding.iOS;
using Prisatix.MAUI.Native;
using System.Collections.Generic;


namespace Prisatix.MAUI.iOS
{
    class AgentBinding : IAgentBinding
    {
        private readonly ILogger logger;
        private readonly IosExceptionHandler iosExceptionHandler;

        internal AgentBinding(ILogger logger)
        {
            this.logger = logger;
            // One handler per binding; it is only hooked into unhandled exceptions when Startup
            // finds crash reporting enabled.
            this.iosExceptionHandler = new IosExceptionHandler(logger);
        }

        public void EndVisit()
        {
            DTXState.SharedState().EndVisit();
        }

        public void FlushEvents()
        {
            DTX.FlushEvents();
        }

        public void ApplyUserPrivacyOptions(UserPrivacyOptions options)
        {
            // Takes a fresh options object from the native side, sets both fields and applies it.
            // The second argument to the apply call is null.
            var userOptions = Binding.iOS.Prisatix.UserPrivacyOptions();
            // The cast maps by numeric value, so each DataCollectionLevel must have the same
            // number in the native enum.
            userOptions.DataCollectionLevel = (Enums.Prisatix.DTX_DataCollectionLevel)options.DataCollectionLevel;
            userOptions.CrashReportingOptedIn = options.CrashReportingOptedIn;
            Binding.iOS.Prisatix.ApplyUserPrivacyOptions(userOptions, null);
        }

        public UserPrivacyOptions GetUserPrivacyOptions()
        {
            var userOptions = Binding.iOS.Prisatix.UserPrivacyOptions();
            // Reads the native options and converts the level back with a cast by value.
            return new UserPrivacyOptions((DataCollectionLevel)userOptions.DataCollectionLevel, userOptions.CrashReportingOptedIn);
        }

        public IActionBinding EnterAction(string actionName)
        {
            // Actions entered here have no parent; nested ones come from
            // ActionBinding.EnterAction.
            return new ActionBinding(DTXState.SharedState().EnterActionWithName(actionName));
        }

        public string GetRequestTag(string url)
        {
            return DTXState.SharedState().RequestTagForUrl(url);
        }

        public string GetRequestTagHeader()
        {
            return DTXState.SharedState().RequestTagHeader();
        }

        public IWebRequestTiming GetWebRequestTiming(string requestTag, string url)
        {
            // The native timing object is created from the tag and URL, then wrapped twice: first
            // in the binding, then in WebRequestTiming with the logger.
            return new WebRequestTiming(logger, new WebRequestTimingBinding(DTXWebRequestTiming.TimingWithRequestTag(requestTag, url)));
        }

        /// <summary>
        /// A native configuration is one the app's Info.plist holds, named by its application ID.
        /// </summary>
        public bool IsNativeConfigurationAvailable()
        {
            // Only the key's presence is checked; its value is not examined.
            return NSBundle.MainBundle.ObjectForInfoDictionary(PropertyConstants.APP_ID_PROP) != null;
        }

        public bool IsAutoStartConfigured()
        {
            // A missing key, or a value that is not an NSNumber, counts as not configured.
            var autoStart = NSBundle.MainBundle.ObjectForInfoDictionary(PropertyConstants.AUTO_START) as NSNumber;
            return autoStart != null && autoStart.BoolValue;
        }

        public void IdentifyUser(string user)
        {
            DTXState.SharedState().IdentifyUser(user);
        }


        public void SetGPSLocation(double latitude, double longitude)
        {
            DTXState.SharedState().SetGpsLocationWithLatitude(latitude, longitude);
        }


        public void Shutdown()
        {
            // The visit is ended before the agent is torn down, while the native agent is still
            // set up.
            DTXState.SharedState().EndVisit();
            DTXState.SharedState().DesetupAgent();
        }

        public void ReportCrash(string crashName, string reason, string stacktrace, bool custom)
        {
            logger.Debug("StubAgent.ReportCrash(" + crashName + "," + reason + "," + stacktrace + ")");
        }

        public void ReportError(string errorName, string errorValue, string reason, string stacktrace)
        {
            logger.Debug("StubAgent.ReportError(" + errorName + "," + stacktrace + ")");
        }

        public void SendEvent(string name, Dictionary<string, object> attributes)
        {
            DTXState.SharedState().ReportEventWithName(name, attributes);
        }

        public void SendBizEvent(string type, Dictionary<string, object> attributes)
        {
            // A new sender is made for each event. Custom attributes are set only when there is at
            // least one, and Start runs either way.
            DTXMobileBoltSender mobBoltObj = new DTXMobileBoltSender();
            if (attributes != null && attributes.Count > 0)
            {
                mobBoltObj.SetCustomAttributesForType(type, attributes);
            }
            mobBoltObj.Start();
        }

        public void TakeOverNativeConfiguration()
        {

        }

        public void Startup(Configuration configuration)
        {
            logger.Debug("IOS StartUp called with configuration ===========>"+configuration.ToString());

            // The native agent is always set up; the crash listener only when crash reporting is
            // enabled in the iOS settings. The third argument is always false here.
            DTXState.SharedState().SetupAgentWithAppID(configuration.ApplicationId, configuration.BeaconUrl, false, configuration.UserOptIn);
            if (configuration.IOSConfiguration.CrashReportingEnabled)
            {
                iosExceptionHandler.RegisterCrashListener();
            }

            // A null or empty key user action name skips opening an action at startup.
            if (configuration.IOSConfiguration.KeyUserActionName != null && configuration.IOSConfiguration.KeyUserActionName.Length > 0)
            {
                logger.Debug("StartUp--->"+ configuration.IOSConfiguration.KeyUserActionName);
                DTXState.SharedState().EnterActionWithName(configuration.IOSConfiguration.KeyUserActionName);
            }
        }
    }
}
