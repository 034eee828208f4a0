/*
 * Extension methods that turn a WaterTestType into its display data (title, abbreviation, unit,
 * colour, note, FAQ list, Y-axis labels), its input range and its ideal range, and that convert
 * between WaterTest lists, WaterTestValueSummary lists and the WaterTestState form model.
 * IsNumericTest splits the enum into numeric chemistry readings and yes/no problem reports, and
 * the graph, summary and problem builders filter on it. The ideal range and the validity check
 * depend on the PoolProfile: spa-only pools get separate ranges, and the pool's sanitizer decides
 * which of the salt, bromine and biguanides readings apply. SubmitAsync clears readings the pool
 * type does not use, empties both treatment caches, then submits either as a guest or as a
 * logged-in user.
 */
using Cie.Common.Mobile.Extensions;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.Stores;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.DTO;
using Ralmevik.DTO.Constants;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;

namespace Ralmevik.Core.Tools.Extensions
{
    public static class WaterTestExtensions
    {
        /// <summary>
        /// Looks up the FAQ entries for a test type. The embedded faq.json resource is read and
        /// deserialized again on every call. Each numeric type maps to one property of
        /// FrequentlyAskedQuestions. Any other type, such as a problem report, matches no case and
        /// returns null, so callers must handle a null list.
        /// </summary>
        public static List<FrequentlyAskedQuestion> ToFAQs(this WaterTestType type)
        {
            FrequentlyAskedQuestions faq = ResourceHelper.GetFromResource<FrequentlyAskedQuestions>("Ralmevik.Core.Tools.Embebbed.faq.json");
            List<FrequentlyAskedQuestion> faqList = null;
            switch (type)
            {
                case WaterTestType.pH:
                    faqList = faq.PH;
                    break;

                case WaterTestType.Alkalinity:
                    faqList = faq.Ta;
                    break;

                case WaterTestType.FreeAvailableChlorine:
                    faqList = faq.Fac;
                    break;

                case WaterTestType.CyanuricAcid:
                    faqList = faq.Cya;
                    break;

                case WaterTestType.AvailableChlorine:
                    faqList = faq.Tc;
                    break;

                case WaterTestType.DissolvedSolids:
                    faqList = faq.Tds;
                    break;

                case WaterTestType.Copper:
                    faqList = faq.Cu;
                    break;

                case WaterTestType.Iron:
                    faqList = faq.Fe;
                    break;

                case WaterTestType.Phosphates:
                    faqList = faq.Po;
                    break;

                case WaterTestType.CalciumHardness:
                    faqList = faq.Ca;
                    break;

                case WaterTestType.Salt:
                    faqList = faq.Na;
                    break;

                case WaterTestType.Bromine:
                    faqList = faq.Br;
                    break;

                case WaterTestType.Biguanides:
                    faqList = faq.Big;
                    break;
            }

            return faqList;
        }

        /// <summary>
        /// Maps each numeric test type to its chart colour from Colors. Every type without its own
        /// case, including the problem reports, falls back to DuskyRose instead of throwing.
        /// </summary>
        public static Color ToMvxColor(this WaterTestType waterTestType)
        {
            switch (waterTestType)
            {
                case WaterTestType.pH:
                    return Colors.PHOrange;
                case WaterTestType.FreeAvailableChlorine:
                    return Colors.FACPurple;
                case WaterTestType.AvailableChlorine:
                    return Colors.TACGreen;
                case WaterTestType.CyanuricAcid:
                    return Colors.CYAOrange;
                case WaterTestType.DissolvedSolids:
                    return Colors.TDSBlue;
                case WaterTestType.Alkalinity:
                    return Colors.ALKGreen;
                case WaterTestType.Iron:
                    return Colors.FEBlue;
                case WaterTestType.Copper:
                    return Colors.CUBlue;
                case WaterTestType.Phosphates:
                    return Colors.PHOYellow;
                case WaterTestType.CalciumHardness:
                    return Colors.CHPurple;
                case WaterTestType.Salt:
                    return Colors.SaltGrey;
                case WaterTestType.Bromine:
                    return Colors.BromineRed;
                case WaterTestType.Biguanides:
                    return Colors.BiguanideGreen;
                default:
                    return Colors.DuskyRose;
            }
        }

        /// <summary>
        /// Only salt, bromine and biguanides have an extra note. Every other type returns an empty
        /// string, which callers can treat as no note.
        /// </summary>
        public static string GetTestNote(this WaterTestType waterTestType)
        {
            switch (waterTestType)
            {
                case WaterTestType.Salt:
                    return Strings.SaltNote;
                case WaterTestType.Bromine:
                    return Strings.BromineNote;
                case WaterTestType.Biguanides:
                    return Strings.BiguanidesNote;
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// pH is unitless and gets an empty string. Phosphates are shown in ppb. Every other type,
        /// including non-numeric ones, gets the upper-cased ppm string.
        /// </summary>
        public static string ToUnit(this WaterTestType waterTestType)
        {
            switch (waterTestType)
            {
                case WaterTestType.pH:
                    return String.Empty;
                case WaterTestType.Phosphates:
                    return Strings.Ppb.ToUpper();
                default:
                    return Strings.Ppm.ToUpper();
            }
        }

        /// <summary>
        /// Picks the target range for a reading on this pool. Several chemicals have a separate
        /// range when the profile's PoolType is SpaOnly. Cyanuric acid and salt are keyed on the
        /// Sanitization code string. Types with no case throw ArgumentException, so only call this
        /// for numeric tests.
        /// </summary>
        public static WaterTestRange ToIdealRange(this WaterTestType waterTestType, PoolProfile profile)
        {
            switch (waterTestType)
            {
                case WaterTestType.FreeAvailableChlorine:
                    return profile.PoolType != PoolType.SpaOnly
                        ? WaterTestIdealRanges.FACRange
                        : WaterTestIdealRanges.FACSpaOnlyRange;
                case WaterTestType.AvailableChlorine:
                    return profile.PoolType != PoolType.SpaOnly
                        ?  WaterTestIdealRanges.TACRange
                        : WaterTestIdealRanges.TACSpaOnlyRange;
                case WaterTestType.pH:
                    return WaterTestIdealRanges.PHRange;
                case WaterTestType.CalciumHardness:
                    return profile.PoolType != PoolType.SpaOnly
                        ? WaterTestIdealRanges.CARange
                        : WaterTestIdealRanges.CARangeSpaOnly;
                // Sanitization "1" gets the no-salt range and codes "7" to "10" share the salt
                // range. Any other code, including null, gets NotApplicable rather than an error.
                case WaterTestType.CyanuricAcid:
                    switch (profile.Sanitization)
                    {
                        case "1":
                            return WaterTestIdealRanges.CYANoSaltRange;
                        case "7":
                        case "8":
                        case "9":
                        case "10":
                            return WaterTestIdealRanges.CYASaltRange;
                        default:
                            return WaterTestIdealRanges.NotApplicable;
                    }
                case WaterTestType.Iron:
                    return WaterTestIdealRanges.FERange;
                case WaterTestType.Copper:
                    return WaterTestIdealRanges.CURange;
                case WaterTestType.Phosphates:
                    return WaterTestIdealRanges.PORange;
                case WaterTestType.DissolvedSolids:
                    return WaterTestIdealRanges.TDSRange;
                // Each of the codes "7" to "10" has its own salt range, named after the code. Any
                // other sanitization code gets NotApplicable. For example, a profile with
                // Sanitization "9" returns Salt_9_3000_4500.
                case WaterTestType.Salt:
                    switch (profile.Sanitization)
                    {
                        case "7":
                            return WaterTestIdealRanges.Salt_7_2700_3400;
                        case "8":
                            return WaterTestIdealRanges.Salt_8_3000_4000;
                        case "9":
                            return WaterTestIdealRanges.Salt_9_3000_4500;
                        case "10":
                            return WaterTestIdealRanges.Salt_10_4000_5000;
                        default:
                            return WaterTestIdealRanges.NotApplicable;
                    }
                case WaterTestType.Bromine:
                    return profile.PoolType != PoolType.SpaOnly
                        ? WaterTestIdealRanges.BromineRange
                        : WaterTestIdealRanges.BromineRangeSpaOnly;
                case WaterTestType.Biguanides:
                    return WaterTestIdealRanges.Biguanides;
                case WaterTestType.Alkalinity:
                    return WaterTestIdealRanges.ALKRange;
                default:
                    throw new ArgumentException(
                        $"{nameof(WaterTestType)} is out of range for {nameof(ToIdealRange)}", nameof(waterTestType));
            }
        }

        /// <summary>
        /// Returns the localized display name for every test and problem type listed. Any enum
        /// member not listed falls back to its enum name, so this method never throws.
        /// </summary>
        public static string ToTitle(this WaterTestType waterTestType)
        {
            switch (waterTestType)
            {
                case WaterTestType.pH:
                    return Strings.pH;
                case WaterTestType.FreeAvailableChlorine:
                    return Strings.Free_Available_Chlorine;
                case WaterTestType.Alkalinity:
                    return Strings.Total_Alkalinity;
                case WaterTestType.CyanuricAcid:
                    return Strings.Cyanuric_Acid;
                case WaterTestType.AvailableChlorine:
                    return Strings.Total_Available_Chlorine;
                case WaterTestType.DissolvedSolids:
                    return Strings.Total_Dissolved_Solids;
                case WaterTestType.Copper:
                    return Strings.CopperTest;
                case WaterTestType.Iron:
                    return Strings.IronTest;
                case WaterTestType.Salt:
                    return Strings.Salt;
                case WaterTestType.CalciumHardness:
                    return Strings.Calcium_Hardness;
                case WaterTestType.Phosphates:
                    return Strings.PhosphatesTest;
                case WaterTestType.Bromine:
                    return Strings.BromineTest;
                case WaterTestType.Biguanides:
                    return Strings.BiguanidesTest;
                case WaterTestType.SurfaceStains:
                    return Strings.SurfaceStains;
                case WaterTestType.ScaleFormation:
                    return Strings.ScaleFormation;
                case WaterTestType.GreenYellowBrownAlgae:
                    return Strings.GreenOrYellowBrown;
                case WaterTestType.BlackAlgae:
                    return Strings.Black;
                case WaterTestType.FreshFill:
                    return Strings.FreshFill;
                case WaterTestType.CloudyHazyWater:
                    return Strings.CloudyHazyWater;
                case WaterTestType.DarkOilyWaterRing:
                    return Strings.DarkOilyWaterRing;
                case WaterTestType.WaterFoaming:
                    return Strings.WaterFoaming;
                case WaterTestType.DirtyFilter:
                    return Strings.DirtyWaterFilter;
                case WaterTestType.ReportedProblems:
                    return Strings.ReportedProblems;
                default:
                    return waterTestType.ToString();
            }
        }

        /// <summary>
        /// Short labels exist only for the numeric test types. Every other type throws
        /// ArgumentException, unlike ToTitle, which falls back to the enum name.
        /// </summary>
        public static string ToAbbreviation(this WaterTestType waterTestType)
        {
            switch (waterTestType)
            {
                case WaterTestType.pH:
                    return Strings.pH;
                case WaterTestType.FreeAvailableChlorine:
                    return Strings.FAC;
                case WaterTestType.Alkalinity:
                    return Strings.Alk;
                case WaterTestType.CyanuricAcid:
                    return  Strings.CyA;
                case WaterTestType.AvailableChlorine:
                    return Strings.TAC;
                case WaterTestType.DissolvedSolids:
                    return Strings.TDS;
                case WaterTestType.Copper:
                    return Strings.CU;
                case WaterTestType.Iron:
                    return Strings.FE;
                case WaterTestType.Phosphates:
                    return Strings.Pho;
                case WaterTestType.CalciumHardness:
                    return Strings.CH;
                case WaterTestType.Salt:
                    return Strings.Salt;
                case WaterTestType.Bromine:
                    return Strings.Bro;
                case WaterTestType.Biguanides:
                    return Strings.Big;
                default:
                    throw new ArgumentException(
                        $"{nameof(WaterTestType)} is out of range", nameof(waterTestType));
            }
        }

        /// <summary>
        /// Builds the "Range: start - end" hint from the input limits in WaterTestRanges, not from
        /// the pool-dependent ideal ranges. Types without a case return an empty string.
        /// </summary>
        public static string ToPossibleRangeText(this WaterTestType waterTestType)
        {
            switch (waterTestType)
            {
                case WaterTestType.pH:
                    return $"{Strings.Range}: {WaterTestRanges.PHRange.Start} - {WaterTestRanges.PHRange.End}";
                case WaterTestType.FreeAvailableChlorine:
                    return $"{Strings.Range}: {WaterTestRanges.FACRange.Start} - {WaterTestRanges.FACRange.End}";
                case WaterTestType.Alkalinity:
                    return $"{Strings.Range}: {WaterTestRanges.ALKRange.Start} - {WaterTestRanges.ALKRange.End}";
                case WaterTestType.CyanuricAcid:
                    return $"{Strings.Range}: {WaterTestRanges.CYARange.Start} - {WaterTestRanges.CYARange.End}";
                case WaterTestType.AvailableChlorine:
                    return $"{Strings.Range}: {WaterTestRanges.TACRange.Start} - {WaterTestRanges.TACRange.End}";
                case WaterTestType.CalciumHardness:
                    return $"{Strings.Range}: {WaterTestRanges.CARange.Start} - {WaterTestRanges.CARange.End}";
                case WaterTestType.DissolvedSolids:
                    return $"{Strings.Range}: {WaterTestRanges.TDSRange.Start} - {WaterTestRanges.TDSRange.End}"; ;
                case WaterTestType.Phosphates:
                    return $"{Strings.Range}: {WaterTestRanges.PORange.Start} - {WaterTestRanges.PORange.End}"; ;
                case WaterTestType.Iron:
                    return $"{Strings.Range}: {WaterTestRanges.FERange.Start} - {WaterTestRanges.FERange.End}"; ;
                case WaterTestType.Copper:
                    return $"{Strings.Range}: {WaterTestRanges.CURange.Start} - {WaterTestRanges.CURange.End}"; ;
                case WaterTestType.Salt:
                    return $"{Strings.Range}: {WaterTestRanges.SaltRange.Start} - {WaterTestRanges.SaltRange.End}"; ;
                case WaterTestType.Bromine:
                    return $"{Strings.Range}: {WaterTestRanges.BromineRange.Start} - {WaterTestRanges.BromineRange.End}"; ;
                case WaterTestType.Biguanides:
                    return $"{Strings.Range}: {WaterTestRanges.Biguanides.Start} - {WaterTestRanges.Biguanides.End}"; ;
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Builds the validation message from the same WaterTestRanges limits as
        /// ToPossibleRangeText, so the two texts show the same bounds for each type. Types without
        /// a case return an empty string.
        /// </summary>
        public static string ToErrorMessage(this WaterTestType waterTestType)
        {
            switch (waterTestType)
            {
                case WaterTestType.pH:
                    return $"{Strings.Please_enter_a_value_between} {WaterTestRanges.PHRange.Start} - {WaterTestRanges.PHRange.End}";
                case WaterTestType.FreeAvailableChlorine:
                    return $"{Strings.Please_enter_a_value_between} {WaterTestRanges.FACRange.Start} - {WaterTestRanges.FACRange.End}";
                case WaterTestType.Alkalinity:
                    return $"{Strings.Please_enter_a_value_between} {WaterTestRanges.ALKRange.Start} - {WaterTestRanges.ALKRange.End}";
                case WaterTestType.CyanuricAcid:
                    return $"{Strings.Please_enter_a_value_between} {WaterTestRanges.CYARange.Start} - {WaterTestRanges.CYARange.End}";
                case WaterTestType.AvailableChlorine:
                    return $"{Strings.Please_enter_a_value_between} {WaterTestRanges.TACRange.Start} - {WaterTestRanges.TACRange.End}";
                case WaterTestType.CalciumHardness:
                    return $"{Strings.Please_enter_a_value_between} {WaterTestRanges.CARange.Start} - {WaterTestRanges.CARange.End}";
                case WaterTestType.DissolvedSolids:
                    return $"{Strings.Please_enter_a_value_between} {WaterTestRanges.TDSRange.Start} - {WaterTestRanges.TDSRange.End}"; ;
                case WaterTestType.Phosphates:
                    return $"{Strings.Please_enter_a_value_between} {WaterTestRanges.PORange.Start} - {WaterTestRanges.PORange.End}"; ;
                case WaterTestType.Iron:
                    return $"{Strings.Please_enter_a_value_between} {WaterTestRanges.FERange.Start} - {WaterTestRanges.FERange.End}"; ;
                case WaterTestType.Copper:
                    return $"{Strings.Please_enter_a_value_between} {WaterTestRanges.CURange.Start} - {WaterTestRanges.CURange.End}"; ;
                case WaterTestType.Bromine:
                    return $"{Strings.Please_enter_a_value_between} {WaterTestRanges.BromineRange.Start} - {WaterTestRanges.BromineRange.End}"; ;
                case WaterTestType.Salt:
                    return $"{Strings.Please_enter_a_value_between} {WaterTestRanges.SaltRange.Start} - {WaterTestRanges.SaltRange.End}"; ;
                case WaterTestType.Biguanides:
                    return $"{Strings.Please_enter_a_value_between} {WaterTestRanges.Biguanides.Start} - {WaterTestRanges.Biguanides.End}"; ;
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Returns the accepted input limits for a numeric test type. Any other type gets a new 0
        /// to 0 range instead of an exception.
        /// </summary>
        public static WaterTestRange ToTestRange(this WaterTestType waterTestType)
        {
            switch (waterTestType)
            {
                case WaterTestType.pH:
                    return WaterTestRanges.PHRange;
                case WaterTestType.FreeAvailableChlorine:
                    return WaterTestRanges.FACRange;
                case WaterTestType.Alkalinity:
                    return WaterTestRanges.ALKRange;
                case WaterTestType.CyanuricAcid:
                    return WaterTestRanges.CYARange;
                case WaterTestType.DissolvedSolids:
                    return WaterTestRanges.TDSRange;
                case WaterTestType.AvailableChlorine:
                    return WaterTestRanges.TACRange;
                case WaterTestType.Copper:
                    return WaterTestRanges.CURange;
                case WaterTestType.Iron:
                    return WaterTestRanges.FERange;
                case WaterTestType.Phosphates:
                    return WaterTestRanges.PORange;
                case WaterTestType.CalciumHardness:
                    return WaterTestRanges.CARange;
                case WaterTestType.Salt:
                    return WaterTestRanges.NARange;
                case WaterTestType.Bromine:
                    return WaterTestRanges.BromineRange;
                case WaterTestType.Biguanides:
                    return WaterTestRanges.Biguanides;
                default:
                    return new WaterTestRange { Start = 0, End = 0 };
            }
        }

        /// <summary>
        /// Rejects a sanitizer-specific reading when it does not match the pool: salt needs a salt
        /// pool, bromine a bromine pool and biguanides a biguanides pool. Every other test type is
        /// always valid.
        /// </summary>
        public static bool IsWaterTestValid(this WaterTest waterTest, PoolProfile poolProfile)
        {
            switch (waterTest.WaterTestType)
            {
                case WaterTestType.Salt:
                    if (!poolProfile.IsSaltPool())
                        return false;
                    break;
                case WaterTestType.Bromine:
                    if (!poolProfile.IsBrominePool())
                        return false;
                    break;
                case WaterTestType.Biguanides:
                    if (!poolProfile.IsBiguanidesPool())
                        return false;
                    break;
            }

            return true;
        }

        /// <summary>
        /// Builds one chemical's history graph. The profile-dependent ideal range from ToIdealRange
        /// is wrapped in a ChemicalModel, and each stored reading becomes a WaterTestValueModel. If
        /// WaterTestValues is null, the values list passed on is null too. ToIdealRange throws for
        /// non-numeric types.
        /// </summary>
        public static WaterTestHistoryGraphViewModel ToWaterTestGraphViewModel(this WaterTest waterTest, PoolProfile poolProfile, DateTime date)
        {

            var range = ChemicalModel.FromTypeAndValue(waterTest.WaterTestType, waterTest.WaterTestType.ToIdealRange(poolProfile));
            var values = waterTest.WaterTestValues?.Select(s => new WaterTestValueModel(s)).ToList();
            return new WaterTestHistoryGraphViewModel(range, values, date);

        }
        /// <summary>
        /// Builds a single graph for all yes/no problem reports in the month of date. Numeric tests
        /// are skipped. The remaining readings are grouped by exact timestamp, and the number of
        /// problems reported true at that moment becomes one graph point.
        /// </summary>
        public static WaterTestHistoryGraphViewModel ToWaterTestGraphViewModel(this IEnumerable<WaterTest> tests, DateTime date)
        {
            // Holds one counter per timestamp string. Each distinct timestamp becomes one point on
            // the graph.
            var dic = new Dictionary<string, int>();
            foreach (var test in tests)
            {
                if (test.IsNumericTest())
                    continue;

                // A blank test (no history yet) has no values, as in the overload above.
                foreach (var value in test.WaterTestValues ?? new List<WaterTestValue>())
                {
                    // Both the month and the year are compared, so only readings from the selected
                    // month pass this filter.
                    if (value.LocalTime.Month != date.Month || value.LocalTime.Year != date.Year)
                        continue;

                    // The timestamp is formatted to the millisecond, so readings saved in one
                    // submission share a key, while readings a millisecond apart do not.
                    var key =
                        value.Timestamp.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fff'Z'");
                    if (!dic.ContainsKey(key))
                        dic.Add(key, 0);
                    // ?? binds tighter than ?:, so a null answer counts as false. Example: three
                    // problems at one timestamp answered true, null and true give a count of 2.
                    dic[key] += value.BooleanTestValue ?? false ? 1 : 0;
                }

            }

            // Each key is parsed back into a DateTime to become the point's timestamp, and the
            // count becomes its value. ForBooleanTests supplies the chart model instead of a
            // chemical's ideal range.
            var values = dic.Select(x =>
                new WaterTestValueModel(new Ralmevik.DTO.WaterTestValue
                { Value = x.Value, Timestamp = DateTime.Parse(x.Key) })).ToList();

            return new WaterTestHistoryGraphViewModel(ChemicalModel.ForBooleanTests(), values, date);

        }

        /// <summary>
        /// Groups the month's yes/no problem reports by ResultsId. Each entry lists the titles of
        /// the problems answered true, so a submission with no true answers still has an entry with
        /// an empty list.
        /// </summary>
        public static Dictionary<string, ReportedProblemsModel> ToProblemsDictionary(this IEnumerable<WaterTest> tests,
            DateTime date)
        {
            var dic = new Dictionary<string, ReportedProblemsModel>();
            foreach (var test in tests)
            {
                if (test.IsNumericTest())
                    continue;

                // A blank test (no history yet) has no values, as in ToWaterTestGraphViewModel.
                foreach (var value in test.WaterTestValues ?? new List<WaterTestValue>())
                {
                    if (value.LocalTime.Month != date.Month || value.LocalTime.Year != date.Year)
                        continue;

                    // The date label comes from the first reading seen for a ResultsId. Later
                    // readings with the same id keep that label.
                    var key =
                        value.LocalTime.ToShortDateString();
                    if (!dic.ContainsKey(value.ResultsId))
                        dic.Add(value.ResultsId, new ReportedProblemsModel(key));
                    // A null answer is treated as not reported. Example: a ResultsId with
                    // BlackAlgae true and WaterFoaming false lists only the BlackAlgae title.
                    if (value.BooleanTestValue ?? false)
                        dic[value.ResultsId].Problems.Add(test.WaterTestType.ToTitle());
                }

            }

            return dic;

        }

        /// <summary>
        /// The Y-axis for reported problems shows counts from 8 down to 0, which suits the
        /// per-timestamp totals built above. Every other chart uses High and Low labels.
        /// </summary>
        public static List<string> GetYLables(this WaterTestType type)
        {
            if (type == WaterTestType.ReportedProblems)
                return new List<string> {"8", "0"};
            return new List<string> { Strings.High, Strings.Low};
        }

        /// <summary>
        /// Relies on the declaration order of WaterTestType: every member whose underlying value is
        /// not greater than Bromine's counts as numeric, and everything declared after it counts as
        /// a yes/no report. Reordering the enum changes this split.
        /// </summary>
        public static bool IsNumericTest (this WaterTestType type)
        {
            return (int)type < (int)WaterTestType.Bromine + 1;
        }

        public static bool IsNumericTest (this WaterTestValueSummary summary)
        {
            return IsNumericTest(summary.WaterTestType);
        }

        /// <summary>
        /// A summary counts as having a value only if its type is numeric and Value is not null. A
        /// BooleanTestValue alone is not enough.
        /// </summary>
        public static bool HasNumericTestValue(this WaterTestValueSummary summary)
        {
            if (!IsNumericTest(summary))
                return false;

            return summary.Value != null;
        }

        /// <summary>
        /// Keeps only numeric summaries that carry a value. Where and ToList build a new list, so
        /// the caller's list is left unchanged.
        /// </summary>
        public static List<WaterTestValueSummary> FillWaterTestValueSummary(this List<WaterTestValueSummary> summaries)
        {
            summaries = summaries.Where(x => x.HasNumericTestValue()).ToList();
            return summaries;
        }

        public static bool IsNumericTest(this WaterTest test)
        {
            return IsNumericTest(test.WaterTestType);
        }

        /// <summary>
        /// Only the first stored value is checked. A test with no values, or whose first value is
        /// null, has no numeric value even if later entries have one.
        /// </summary>
        public static bool HasNumericTestValue(this WaterTest test)
        {
            if (!IsNumericTest(test))
                return false;

            var sample = test.WaterTestValues.FirstOrDefault();

            if (sample == null)
                return false;

            return sample.Value != null;
        }

        /// <summary>
        /// Condenses a test to its first stored value. With no values, both Value and
        /// BooleanTestValue are null through the null-conditional operator.
        /// </summary>
        public static WaterTestValueSummary ToSummary(this WaterTest test)
        {
            var sample = test.WaterTestValues.FirstOrDefault();
            return new WaterTestValueSummary() { BooleanTestValue = sample?.BooleanTestValue, Value = sample?.Value, WaterTestType = test.WaterTestType };
        }

        /// <summary>
        /// Turns tests into summaries, dropping non-numeric tests and those without a first value,
        /// in the same way as the summary overload above.
        /// </summary>
        public static List<WaterTestValueSummary> FillWaterTestValueSummary(this List<WaterTest> summaries)
        {
            return summaries.Where(x => x.HasNumericTestValue()).Select(x => x.ToSummary()).ToList();
        }

        /// <summary>
        /// Rebuilds a WaterTest list from the entry form: 13 numeric types, each with exactly one
        /// value. The value holds the state's reading or null, IsStoreTest is false, and
        /// DateLastCached is used as the timestamp for all of them. Problem reports from the state
        /// are not included.
        /// </summary>
        public static List<WaterTest> ToWaterTestList(this WaterTestState state)
        {
            // Read once so that every generated value carries the same timestamp.
            var dateCached = state.DateLastCached;
            List<WaterTest>  waterTests = new List<WaterTest>();
            waterTests.Add(new WaterTest { WaterTestType = WaterTestType.pH, WaterTestValues = new List<WaterTestValue>() { new WaterTestValue() { IsStoreTest = false, Value = state.Ph != null ? (float?)state.Ph : null, Timestamp = dateCached  } }});
            waterTests.Add(new WaterTest { WaterTestType = WaterTestType.FreeAvailableChlorine, WaterTestValues = new List<WaterTestValue>() { new WaterTestValue() { IsStoreTest = false, Value = state.FreeAvailableChlorine != null ? (float?)state.FreeAvailableChlorine : null, Timestamp = dateCached } } });
            waterTests.Add(new WaterTest { WaterTestType = WaterTestType.Alkalinity, WaterTestValues = new List<WaterTestValue>() { new WaterTestValue() { IsStoreTest = false, Value = state.TotalAlkalinity != null ? (float?)state.TotalAlkalinity : null, Timestamp = dateCached } } });
            waterTests.Add(new WaterTest { WaterTestType = WaterTestType.CyanuricAcid, WaterTestValues = new List<WaterTestValue>() { new WaterTestValue() { IsStoreTest = false, Value = state.CyanuricAcid != null ? (float?)state.CyanuricAcid : null, Timestamp = dateCached } } });
            waterTests.Add(new WaterTest { WaterTestType = WaterTestType.AvailableChlorine, WaterTestValues = new List<WaterTestValue>() { new WaterTestValue() { IsStoreTest = false, Value = state.TotalAvailableChlorine != null ? (float?)state.TotalAvailableChlorine : null, Timestamp = dateCached } } });
            waterTests.Add(new WaterTest { WaterTestType = WaterTestType.CalciumHardness, WaterTestValues = new List<WaterTestValue>() { new WaterTestValue() { IsStoreTest = false, Value = state.CalciumHardness != null ? (float?)state.CalciumHardness : null, Timestamp = dateCached } } });
            waterTests.Add(new WaterTest { WaterTestType = WaterTestType.DissolvedSolids, WaterTestValues = new List<WaterTestValue>() { new WaterTestValue() { IsStoreTest = false, Value = state.TotalDissolvedSolids != null ? (float?)state.TotalDissolvedSolids : null, Timestamp = dateCached } } });
            waterTests.Add(new WaterTest { WaterTestType = WaterTestType.Phosphates, WaterTestValues = new List<WaterTestValue>() { new WaterTestValue() { IsStoreTest = false, Value = state.Phosphates != null ? (float?)state.Phosphates : null, Timestamp = dateCached } } });
            waterTests.Add(new WaterTest { WaterTestType = WaterTestType.Copper, WaterTestValues = new List<WaterTestValue>() { new WaterTestValue() { IsStoreTest = false, Value = state.Copper != null ? (float?)state.Copper : null, Timestamp = dateCached } } });
            waterTests.Add(new WaterTest { WaterTestType = WaterTestType.Iron, WaterTestValues = new List<WaterTestValue>() { new WaterTestValue() { IsStoreTest = false, Value = state.Iron != null ? (float?)state.Iron : null, Timestamp = dateCached } } });
            waterTests.Add(new WaterTest { WaterTestType = WaterTestType.Salt, WaterTestValues = new List<WaterTestValue>() { new WaterTestValue() { IsStoreTest = false, Value = state.Salt != null ? (float?)state.Salt : null, Timestamp = dateCached } } });
            waterTests.Add(new WaterTest { WaterTestType = WaterTestType.Bromine, WaterTestValues = new List<WaterTestValue>() { new WaterTestValue() { IsStoreTest = false, Value = state.Bromine != null ? (float?)state.Bromine : null, Timestamp = dateCached } } });
            waterTests.Add(new WaterTest { WaterTestType = WaterTestType.Biguanides, WaterTestValues = new List<WaterTestValue>() { new WaterTestValue() { IsStoreTest = false, Value = state.Biguanides != null ? (float?)state.Biguanides : null, Timestamp = dateCached } } });
            return waterTests;
        }

        /// <summary>
        /// Records which readings were entered, not their values. Each entry is the string "True"
        /// or "False". Nine keys are produced, and Metals is "True" when either iron or copper is
        /// present.
        /// </summary>
        public static Dictionary<string, string> ToAnalyticsDictionary(this WaterTestState state)
        {
            var dic = new Dictionary<string, string>
            {
                { "pH", (state.Ph != null).ToString() },
                { "FAC", (state.FreeAvailableChlorine != null).ToString() },
                { "Alkalinity", (state.TotalAlkalinity != null).ToString() },
                { "CyanuricAcid", (state.CyanuricAcid != null).ToString() },
                { "TAC", (state.TotalAvailableChlorine != null).ToString() },
                { "CalciumHardness", (state.CalciumHardness != null).ToString() },
                { "TDS", (state.TotalDissolvedSolids != null).ToString() },
                { "Phosphates", (state.Phosphates != null).ToString() },
                { "Metals", (state.Iron != null || state.Copper != null).ToString() }
            };

            return dic;
        }

        /// <summary>
        /// Submits the entered test and returns the treatment plan. This mutates the state passed
        /// in by nulling readings that do not match the pool's sanitizer. Callers that show the
        /// state afterwards will see those fields cleared.
        /// </summary>
        public static async Task<WaterTreatmentPlan> SubmitAsync(this IWaterTestService service, WaterTestState state,
            TreatmentPlanStore treatmentPlanStore, TreatmentStepStore treatmentStepStore, bool loggedIn)
        {
            var profile = state.PoolProfile;


            // Only the first matching pool check applies, in the order salt, bromine, biguanides.
            // A pool that matches none keeps all three readings.
            if (profile.IsSaltPool())
            {
                state.Bromine = null;
                state.Biguanides = null;
            }
            else if (profile.IsBrominePool())
            {
                state.Salt = null;
                state.Biguanides = null;
            }
            else if (profile.IsBiguanidesPool())
            {
                state.Bromine = null;
                state.Salt = null;
            }


            // Both caches are cleared, concurrently, before the submission. Cached plans and steps
            // from an earlier test cannot outlive a new one, even if the request below fails.
            await Task.WhenAll(
                treatmentPlanStore.ClearCacheAsync(),
                treatmentStepStore.ClearCacheAsync());
            WaterTreatmentPlan treatmentPlan;
            if (!loggedIn)
            {
                // Guests send the whole profile rather than an id. The arguments are positional,
                // so their order must match the service method exactly.
                treatmentPlan = await service.SubmitGuestWaterTestAsync(state.Ph,
                    state.FreeAvailableChlorine,
                    state.TotalAlkalinity,
                    state.CyanuricAcid,
                    state.TotalAvailableChlorine,
                    state.CalciumHardness,
                    state.Phosphates,
                    state.TotalDissolvedSolids,
                    state.Iron,
                    state.Copper,
                    profile,
                    state.Biguanides,
                    state.BlackAlgae,
                    state.CloudyHazyWater,
                    state.DarkOilyWaterRing,
                    state.DirtyFilter,
                    state.FreshFill,
                    state.GreenYellowBrownAlgae,
                    state.Salt,
                    state.ScaleFormation, state.SurfaceStains, state.WaterFoaming, state.Bromine);

                // A guest plan gets ResultsId "1" when the service returns none. The profile is
                // attached, and the plan is stored locally in the plan store.
                treatmentPlan.ResultsId = treatmentPlan.ResultsId ?? 1.ToString();
                treatmentPlan.PoolProfile = profile;
                await treatmentPlanStore.UpsertAsync(treatmentPlan);
            }
            else
            {
                // Logged-in users send only the profile id, and the returned plan is not written
                // into the cleared plan store here.
                treatmentPlan = await service.SubmitWaterTestAsync(state.Ph,
                    state.FreeAvailableChlorine,
                    state.TotalAlkalinity,
                    state.CyanuricAcid,
                    state.TotalAvailableChlorine,
                    state.CalciumHardness,
                    state.Phosphates,
                    state.TotalDissolvedSolids,
                    state.Iron,
                    state.Copper,
                    profile.Id,
                    state.Biguanides,
                    state.BlackAlgae,
                    state.CloudyHazyWater,
                    state.DarkOilyWaterRing,
                    state.DirtyFilter,
                    state.FreshFill,
                    state.GreenYellowBrownAlgae,
                    state.Salt,
                    state.ScaleFormation,
                    state.SurfaceStains, state.WaterFoaming, state.Bromine);
            }

            return treatmentPlan;
        }
    }
}
