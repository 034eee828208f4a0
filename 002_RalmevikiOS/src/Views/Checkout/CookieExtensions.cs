using System;
using System.Linq;
using Foundation;

namespace Ralmevik.iOS.Views.Checkout
{
    /// <summary>
    /// Reads a cookie the web view's cookie store holds.
    /// </summary>
    public static class CookieExtensions
    {
        /// <summary>
        /// The value of the cookie of that name (case ignored), or null when none has it.
        /// </summary>
        public static string GetCookieValue(this NSHttpCookie[] cookies, string name)
            => cookies?.FirstOrDefault(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase))?.Value;
    }
}
