using System.Globalization;

namespace Ralmevik.Core.Tools
{
    /// <summary>
    /// Money as the checkout screens show it.
    /// </summary>
    public static class CurrencyTools
    {
        /// <summary>US dollars with two decimals, e.g. "$12.50" or "-$3.00".</summary>
        public static string FormattedUserFriendlyCurrency(double amount)
            => amount.ToString("C2", CultureInfo.GetCultureInfo("en-US"));
    }
}
