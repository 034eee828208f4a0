/*
 * Opens web links either in the external browser or in the platform's preferred in-app browser,
 * with string and Uri overloads, and opens the app's store page.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Ralmevik.Core.Tools.Helpers
{
    public static class OpenUrlHelper
    {
        public static Task OpenUrlAsync(string url)
        {
            return Browser.OpenAsync(url, BrowserLaunchMode.External);
        }

        public static Task OpenUrlAsync(Uri url)
        {
            return Browser.OpenAsync(url, BrowserLaunchMode.External);
        }

        public static Task OpenUrlInAppAsync(string url)
        {
            return Browser.OpenAsync(url, BrowserLaunchMode.SystemPreferred);
        }

        public static Task OpenUrlInAppAsync(Uri url)
        {
            return Browser.OpenAsync(url, BrowserLaunchMode.SystemPreferred);
        }

        public static async Task OpenAppStore()
        {
            // The iOS store URI is used on iOS and the Android market URI on every other platform.
            string storeUrl = DeviceInfoHelper.Platform == DevicePlatform.iOS ?
                "itms-apps://itunes.apple.com/us/app/my-app/id0000000000" :
                "market://details?id=com.example.poolapp";

            // Opens only when the launcher reports a handler for the URI; otherwise returns
            // silently.
            if (await Launcher.CanOpenAsync(storeUrl))
            {
                await Launcher.OpenAsync(storeUrl);
            }
        }
    }
}
