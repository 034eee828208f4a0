/*
 * Exposes iOS device capabilities to shared code through IPlatformService: reports whether
 * location services are on and opens the system Settings app by URL.
 */
using System.Runtime.InteropServices;
using CoreFoundation;
using CoreLocation;
using Foundation;
using Ralmevik.Core;
using Ralmevik.Core.Interfaces;
using UIKit;
using Microsoft.Maui.Devices.Sensors;
using UserNotifications;
using Microsoft.Maui.ApplicationModel;
using Acr.UserDialogs;
using MapKit;
using Firebase.Analytics;
using CloudKit;

namespace Ralmevik.iOS.Services
{
    public partial class PlatformService : NSObject, IPlatformService
    {
        NFloat _originalBrightness;

        /// <summary>
        /// Binds the C runtime exit function from the process image; status becomes the process
        /// exit code.
        /// </summary>
        [DllImport("__Internal", EntryPoint = "exit")]

        public static extern void Exit(int status);
        /// <summary>
        /// Reflects the device-wide location services switch, not this app's own location
        /// authorization.
        /// </summary>
        public bool IsGeolocationEnabled => CLLocationManager.LocationServicesEnabled;
        public bool CanSendEmail { get; }
        public bool NearByPermissionAllowed { get; }

        public void OpenMailApp()
        {
        }
   

        public void SetScreenBrightness(float brightness)
        {
        }

        public void RestoreScreenBrightness()
        {
        }

        public void ExitApp()
        {
        }

        public void OpenSettings(PlatformSettingSection settingSection)
        {
            var url = new NSUrl("app-settings:");

            // Falls back to the platform-provided settings URL when the app-settings scheme cannot
            // be opened.
            if (!UIApplication.SharedApplication.CanOpenUrl(url))
                url = new NSUrl(UIApplication.OpenSettingsUrlString);

            // ApplicationSettings replaces either earlier URL without checking CanOpenUrl again.
            if (settingSection == PlatformSettingSection.ApplicationSettings)
            {
                url = new NSUrl("app-settings:root=NOTIFICATIONS_ID");
            }

            // Opens with default options and no completion handler, so a failed open is not
            // reported.
            UIApplication.SharedApplication.OpenUrl(url, new UIApplicationOpenUrlOptions(), null);
        }

        public void SetPrisatixUserTag(string userName)
        {

        }
    }
}
