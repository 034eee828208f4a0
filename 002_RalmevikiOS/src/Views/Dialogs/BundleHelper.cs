using System;
using System.Globalization;
using UIKit;

namespace Ralmevik.iOS.Views.Dialogs
{
    /// <summary>Picks the bundled or served variant of an image for this device.</summary>
    public static class BundleHelper
    {
        /// <summary>
        /// The image's address asking the image server for the variant as wide as this device's
        /// screen in pixels (its "sw" parameter); an address that is no absolute URL is kept.
        /// </summary>
        public static string GetMaximizedImageUrlForDevice(string url)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri))
                return url;

            var width = (int)(UIScreen.MainScreen.Bounds.Width * UIScreen.MainScreen.Scale);
            var query = uri.Query.TrimStart('?');
            var kept = string.Join("&", Array.FindAll(query.Split('&', StringSplitOptions.RemoveEmptyEntries), p => !p.StartsWith("sw=", StringComparison.Ordinal)));
            var builder = new UriBuilder(uri) { Query = (kept.Length > 0 ? kept + "&" : string.Empty) + "sw=" + width.ToString(CultureInfo.InvariantCulture) };
            return builder.Uri.ToString();
        }
    }
}
