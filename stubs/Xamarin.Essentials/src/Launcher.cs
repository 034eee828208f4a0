// Stand-in for Xamarin.Essentials Launcher, Browser, PhoneDialer and Vibration: the device stand-in
// has no other apps, so what would leave the app is recorded in DeviceLog and printed instead.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class ReadOnlyFile
    {
        public ReadOnlyFile(string fullPath)
        {
            FullPath = fullPath;
        }

        public string FullPath { get; }
    }

    public class OpenFileRequest
    {
        public ReadOnlyFile File { get; set; }
    }

    public static class Launcher
    {
        // Schemes this device has a handler for: its browser, mail, dialer and file viewer.
        static readonly string[] Handled = { "http", "https", "mailto", "tel", "file" };

        public static Task<bool> CanOpenAsync(string uri)
        {
            if (string.IsNullOrWhiteSpace(uri))
                throw new ArgumentNullException(nameof(uri));
            // Answers from the fixed scheme list, where Xamarin.Essentials asks the system whether
            // an installed app can open the URI.
            var ok = Uri.TryCreate(uri, UriKind.Absolute, out var parsed) &&
                     Array.IndexOf(Handled, parsed.Scheme.ToLowerInvariant()) >= 0;
            return Task.FromResult(ok);
        }

        public static async Task<bool> OpenAsync(string uri)
        {
            if (!await CanOpenAsync(uri))
                return false;
            DeviceLog.Add($"open: {uri}");
            return true;
        }

        public static Task<bool> OpenAsync(OpenFileRequest request)
        {
            var path = request?.File?.FullPath;
            if (string.IsNullOrEmpty(path) || !System.IO.File.Exists(path))
                throw new FileNotFoundException("No file to open.", path);
            DeviceLog.Add($"open file: {path}");
            return Task.FromResult(true);
        }
    }

    public enum BrowserLaunchMode
    {
        SystemPreferred = 0,
        External = 1
    }

    public static class Browser
    {
        public static Task<bool> OpenAsync(string uri, BrowserLaunchMode launchMode) =>
            OpenAsync(new Uri(uri), launchMode);

        public static Task<bool> OpenAsync(Uri uri, BrowserLaunchMode launchMode)
        {
            if (uri == null)
                throw new ArgumentNullException(nameof(uri));
            var where = launchMode == BrowserLaunchMode.External ? "browser" : "in-app browser";
            DeviceLog.Add($"open in {where}: {uri.AbsoluteUri}");
            return Task.FromResult(true);
        }
    }

    public static class PhoneDialer
    {
        public static void Open(string number)
        {
            if (string.IsNullOrWhiteSpace(number))
                throw new ArgumentNullException(nameof(number));
            DeviceLog.Add($"dial: {number}");
        }
    }

    public static class Vibration
    {
        public static void Vibrate(double duration) => DeviceLog.Add($"vibrate: {duration} ms");
    }
}
