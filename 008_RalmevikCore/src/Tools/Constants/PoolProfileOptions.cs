/*
 * Pool profile options held as strings: display labels, the two-letter designations that
 * DesignationMapping maps to those labels, and numeric codes for sanitizer types and salt ranges.
 * The codes are text, so comparisons must match exactly; for example, salt codes run from "7" to
 * "10". PoolSettings, DesignationMapping and SaltPoolSanitizerOptions are static collections
 * shared by all callers.
 */
using System.Collections.Generic;

namespace Ralmevik.Core.Tools.Constants
{
    public static class PoolProfileOptions
    {
        public const string AboveGround = "Above Ground";
        public const string InGround = "In Ground";

        public const string AG = "AG";
        public const string IG = "IG";

        public const string Chlorine = "1";
        public const string Bromine = "2";
        public const string Biguanides = "3";

        //Salt Ranges
        public const string Salt_2700_3400 = "7";
        public const string Salt_3000_4000 = "8";
        public const string Salt_3000_4500 = "9";
        public const string Salt_4000_5000 = "10";

        public static List<string> PoolSettings = new List<string> { InGround, AboveGround };

        public static Dictionary<string, string> DesignationMapping = new Dictionary<string, string>
        {
            { IG, InGround },
            { AG, AboveGround }
        };

        /// <summary>
        /// Listed from the lowest salt band to the highest, matching the Salt_7 to Salt_10 ranges
        /// in WaterTestIdealRanges.
        /// </summary>
        public static List<string> SaltPoolSanitizerOptions = new List<string> { Salt_2700_3400, Salt_3000_4000, Salt_3000_4500, Salt_4000_5000 };
    }
}
