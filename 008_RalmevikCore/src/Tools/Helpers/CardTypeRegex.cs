/*
 * Brand patterns matched against the digits typed so far; each accepts a partial number once its
 * leading digits match.
 */
using System.Text.RegularExpressions;

namespace Ralmevik.Core.Tools.Helpers
{
    public class CardTypeRegex
    {
        public CardTypeRegex()
        {
        }
        public static Regex VisaRegex = new Regex("^4[0-9]{0,15}$");
        public static Regex DiscoverRegex = new Regex("^6[0-9]{0,15}$");
        /// <summary>
        /// 34 or 37, then up to 13 more digits: 2 to 15 digits in all.
        /// </summary>
        public static Regex AmexRegex = new Regex("(^34[0-9]{0,13}$)|(^37[0-9]{0,13}$)");
        public static Regex MasterCardRegex = new Regex("^5[0-5][0-9]{0,15}$");
    }
}
