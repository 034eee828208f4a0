/*
 * Builds the per-chemical summary model shown for a water test. FromTypeAndValue looks up the full
 * test range, the ideal range for the given pool profile, FAQ entries, title, abbreviation and
 * chemical color from WaterTestExtensions. It then picks a gradient color pair for the type and
 * passes everything to the protected constructor, which forwards ranges and colors to
 * ChemicalModel. The resulting model answers whether its current reading lies inside the ideal
 * band and inside the measurable range.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.DTO;
using Ralmevik.DTO.Constants;
using Constants = Ralmevik.Core.Tools.Constants;

namespace Ralmevik.Core.Models
{
    /// <summary>
    /// Adds a current reading and FAQ list to the ChemicalModel ranges and colors; MinRange,
    /// MaxRange, MinIdealRange and MaxIdealRange read below come from the base class.
    /// </summary>
    public class WaterTestSummaryChemicalModel : ChemicalModel
    {
        /// <summary>
        /// Null means no reading; the two range checks below treat that case differently.
        /// </summary>
        public float? CurrentValue { get; set; }
        public bool HasIdealRange => Math.Abs(MaxIdealRange - MinIdealRange) >= 0;
        /// <summary>
        /// Inclusive check against the ideal bounds, e.g. with ideal 7.2–7.8 a value of 7.8 gives
        /// true and 7.9 gives false.
        /// </summary>
        public bool IsValueWithinIdealRange
        {
            get
            {
                // A missing reading counts as ideal, so an untested chemical is not reported as
                // outside its ideal band here.
                if (!CurrentValue.HasValue)
                    return true;

                if (!HasIdealRange)
                    return false;

                // The value is known to exist at this point, so the MinRange fallback is never
                // used; both ideal bounds are inclusive.
                if (CurrentValue.GetValueOrDefault(MinRange) >= MinIdealRange &&
                    CurrentValue.GetValueOrDefault(MinRange) <= MaxIdealRange)
                    return true;

                return false;
            }
        }
        /// <summary>
        /// Inclusive check against the full measurable range; unlike the ideal check, a null
        /// reading returns false, e.g. with range 0–10 null gives false while 10 gives true.
        /// </summary>
        public bool IsValueInValidRange
        {
            get
            {
                if (CurrentValue.HasValue && CurrentValue.Value >= MinRange && CurrentValue.Value <= MaxRange)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// Starts as an empty list, but the constructor overwrites it with whatever list is passed,
        /// including null.
        /// </summary>
        public List<FrequentlyAskedQuestion> FAQs { get; set; } = new List<FrequentlyAskedQuestion>();

        /// <summary>
        /// Protected, so code outside the class and its subclasses goes through FromTypeAndValue;
        /// name through endColor go to ChemicalModel unchanged, and only the current value and FAQs
        /// are kept here.
        /// </summary>
        protected WaterTestSummaryChemicalModel(
            string name,
            string abbreviation,
            float minRange,
            float maxRange,
            float minIdealRange,
            float maxIdealRange,
            float? currentValue,
            Color chemicalColor,
            Color beginColor,
            Color endColor,
            List<FrequentlyAskedQuestion> fAQs)
            : base(name, abbreviation, minRange, maxRange, minIdealRange, maxIdealRange, chemicalColor, beginColor, endColor)
        {
            CurrentValue = currentValue;
            FAQs = fAQs;
        }

        /// <summary>
        /// Factory for the thirteen supported test types; value defaults to null, giving a model
        /// with no reading, and any other WaterTestType throws ArgumentOutOfRangeException.
        /// </summary>
        public static WaterTestSummaryChemicalModel FromTypeAndValue(WaterTestType type, PoolProfile profile, float? value = null)
        {
            WaterTestSummaryChemicalModel model = null;
            // These lookups run before the switch for every type, so a type the switch rejects
            // still reaches WaterTestExtensions first, and an exception thrown there surfaces
            // instead of the one in the default case.
            var testRange = WaterTestExtensions.ToTestRange(type);
            var faqs = WaterTestExtensions.ToFAQs(type);

            // Only this lookup receives the pool profile, so the ideal bounds are the only values
            // here that can depend on it.
            var idealRange = WaterTestExtensions.ToIdealRange(type, profile);

            // Every case builds the model the same way from the lookups above and differs only in
            // the gradient begin and end colors taken from Constants.Colors.
            switch (type)
            {
                case WaterTestType.pH:
                    // Test range Start and End become the base MinRange and MaxRange, and ideal
                    // range Start and End become MinIdealRange and MaxIdealRange; e.g. a test
                    // range 0–10 with ideal 7.2–7.8 yields exactly those four bounds, and the
                    // chemical color comes from ToMvxColor for the type.
                    model = new WaterTestSummaryChemicalModel(
                        name: WaterTestExtensions.ToTitle(type),
                        abbreviation: WaterTestExtensions.ToAbbreviation(type),
                        minRange: testRange.Start,
                        maxRange: testRange.End,
                        minIdealRange: idealRange.Start,
                        maxIdealRange: idealRange.End,
                        currentValue: value,
                        chemicalColor: WaterTestExtensions.ToMvxColor(type),
                        beginColor: Constants.Colors.PHGradientBeginColor,
                        endColor: Constants.Colors.PHGradientEndColor,
                        fAQs: faqs);
                    break;
                // Alkalinity takes the ALKradient begin and end pair.
                case WaterTestType.Alkalinity:
                    model = new WaterTestSummaryChemicalModel(
                        name: WaterTestExtensions.ToTitle(type),
                        abbreviation: WaterTestExtensions.ToAbbreviation(type),
                        minRange: testRange.Start,
                        maxRange: testRange.End,
                        minIdealRange: idealRange.Start,
                        maxIdealRange: idealRange.End,
                        currentValue: value,
                        chemicalColor: WaterTestExtensions.ToMvxColor(type),
                        beginColor: Constants.Colors.ALKradientBeginColor,
                        endColor: Constants.Colors.ALKradientEndColor,
                        fAQs: faqs);
                    break;
                // Free available chlorine uses the FAC pair, distinct from the TAC pair used by
                // AvailableChlorine below.
                case WaterTestType.FreeAvailableChlorine:
                    model = new WaterTestSummaryChemicalModel(
                        name: WaterTestExtensions.ToTitle(type),
                        abbreviation: WaterTestExtensions.ToAbbreviation(type),
                        minRange: testRange.Start,
                        maxRange: testRange.End,
                        minIdealRange: idealRange.Start,
                        maxIdealRange: idealRange.End,
                        currentValue: value,
                        chemicalColor: WaterTestExtensions.ToMvxColor(type),
                        beginColor: Constants.Colors.FACGradientBeginColor,
                        endColor: Constants.Colors.FACGradientEndColor,
                        fAQs: faqs);
                    break;
                // Cyanuric acid uses the CYA pair; like every case, the value passed in is stored
                // as given, with no clamping to the test range.
                case WaterTestType.CyanuricAcid:
                    model = new WaterTestSummaryChemicalModel(
                        name: WaterTestExtensions.ToTitle(type),
                        abbreviation: WaterTestExtensions.ToAbbreviation(type),
                        minRange: testRange.Start,
                        maxRange: testRange.End,
                        minIdealRange: idealRange.Start,
                        maxIdealRange: idealRange.End,
                        currentValue: value,
                        chemicalColor: WaterTestExtensions.ToMvxColor(type),
                        beginColor: Constants.Colors.CYAGradientBeginColor,
                        endColor: Constants.Colors.CYAGradientEndColor,
                        fAQs: faqs);
                    break;
                // AvailableChlorine is drawn with the TAC pair.
                case WaterTestType.AvailableChlorine:
                    model = new WaterTestSummaryChemicalModel(
                        name: WaterTestExtensions.ToTitle(type),
                        abbreviation: WaterTestExtensions.ToAbbreviation(type),
                        minRange: testRange.Start,
                        maxRange: testRange.End,
                        minIdealRange: idealRange.Start,
                        maxIdealRange: idealRange.End,
                        currentValue: value,
                        chemicalColor: WaterTestExtensions.ToMvxColor(type),
                        beginColor: Constants.Colors.TACGradientBeginColor,
                        endColor: Constants.Colors.TACGradientEndColor,
                        fAQs: faqs);
                    break;
                // AccuBlueReading maps no factor id to DissolvedSolids, so an AccuBlue reading
                // never produces this case.
                case WaterTestType.DissolvedSolids:
                    model = new WaterTestSummaryChemicalModel(
                        name: WaterTestExtensions.ToTitle(type),
                        abbreviation: WaterTestExtensions.ToAbbreviation(type),
                        minRange: testRange.Start,
                        maxRange: testRange.End,
                        minIdealRange: idealRange.Start,
                        maxIdealRange: idealRange.End,
                        currentValue: value,
                        chemicalColor: WaterTestExtensions.ToMvxColor(type),
                        beginColor: Constants.Colors.TDSGradientBeginColor,
                        endColor: Constants.Colors.TDSGradientEndColor,
                        fAQs: faqs);
                    break;
                // Copper and iron each have their own pair, CU and FE.
                case WaterTestType.Copper:
                    model = new WaterTestSummaryChemicalModel(
                        name: WaterTestExtensions.ToTitle(type),
                        abbreviation: WaterTestExtensions.ToAbbreviation(type),
                        minRange: testRange.Start,
                        maxRange: testRange.End,
                        minIdealRange: idealRange.Start,
                        maxIdealRange: idealRange.End,
                        currentValue: value,
                        chemicalColor: WaterTestExtensions.ToMvxColor(type),
                        beginColor: Constants.Colors.CUGradientBeginColor,
                        endColor: Constants.Colors.CUGradientEndColor,
                        fAQs: faqs);
                    break;
                case WaterTestType.Iron:
                    model = new WaterTestSummaryChemicalModel(
                        name: WaterTestExtensions.ToTitle(type),
                        abbreviation: WaterTestExtensions.ToAbbreviation(type),
                        minRange: testRange.Start,
                        maxRange: testRange.End,
                        minIdealRange: idealRange.Start,
                        maxIdealRange: idealRange.End,
                        currentValue: value,
                        chemicalColor: WaterTestExtensions.ToMvxColor(type),
                        beginColor: Constants.Colors.FEGradientBeginColor,
                        endColor: Constants.Colors.FEGradientEndColor,
                        fAQs: faqs);
                    break;
                // Phosphates use the PHO pair, separate from the PH pair used for pH.
                case WaterTestType.Phosphates:
                    model = new WaterTestSummaryChemicalModel(
                        name: WaterTestExtensions.ToTitle(type),
                        abbreviation: WaterTestExtensions.ToAbbreviation(type),
                        minRange: testRange.Start,
                        maxRange: testRange.End,
                        minIdealRange: idealRange.Start,
                        maxIdealRange: idealRange.End,
                        currentValue: value,
                        chemicalColor: WaterTestExtensions.ToMvxColor(type),
                        beginColor: Constants.Colors.PHOGradientBeginColor,
                        endColor: Constants.Colors.PHOGradientEndColor,
                        fAQs: faqs);
                    break;
                // Calcium hardness uses the CH pair.
                case WaterTestType.CalciumHardness:
                    model = new WaterTestSummaryChemicalModel(
                        name: WaterTestExtensions.ToTitle(type),
                        abbreviation: WaterTestExtensions.ToAbbreviation(type),
                        minRange: testRange.Start,
                        maxRange: testRange.End,
                        minIdealRange: idealRange.Start,
                        maxIdealRange: idealRange.End,
                        currentValue: value,
                        chemicalColor: WaterTestExtensions.ToMvxColor(type),
                        beginColor: Constants.Colors.CHGradientBeginColor,
                        endColor: Constants.Colors.CHGradientEndColor,
                        fAQs: faqs);
                    break;
                // Biguanides, Bromine and Salt all share the InStore begin and end colors, so
                // changing those constants recolors all three gradients; their chemical colors
                // still come from ToMvxColor per type.
                case WaterTestType.Biguanides:
                    model = new WaterTestSummaryChemicalModel(
                        name: WaterTestExtensions.ToTitle(type),
                        abbreviation: WaterTestExtensions.ToAbbreviation(type),
                        minRange: testRange.Start,
                        maxRange: testRange.End,
                        minIdealRange: idealRange.Start,
                        maxIdealRange: idealRange.End,
                        currentValue: value,
                        chemicalColor: WaterTestExtensions.ToMvxColor(type),
                        beginColor: Constants.Colors.InStoreGradientBeginColor,
                        endColor: Constants.Colors.InStoreGradientEndColor,
                        fAQs: faqs);
                    break;
                case WaterTestType.Bromine:
                    model = new WaterTestSummaryChemicalModel(
                        name: WaterTestExtensions.ToTitle(type),
                        abbreviation: WaterTestExtensions.ToAbbreviation(type),
                        minRange: testRange.Start,
                        maxRange: testRange.End,
                        minIdealRange: idealRange.Start,
                        maxIdealRange: idealRange.End,
                        currentValue: value,
                        chemicalColor: WaterTestExtensions.ToMvxColor(type),
                        beginColor: Constants.Colors.InStoreGradientBeginColor,
                        endColor: Constants.Colors.InStoreGradientEndColor,
                        fAQs: faqs);
                    break;
                // Salt also reuses the InStore pair; its range and ideal band still come from the
                // per-type lookups.
                case WaterTestType.Salt:
                    model = new WaterTestSummaryChemicalModel(
                        name: WaterTestExtensions.ToTitle(type),
                        abbreviation: WaterTestExtensions.ToAbbreviation(type),
                        minRange: testRange.Start,
                        maxRange: testRange.End,
                        minIdealRange: idealRange.Start,
                        maxIdealRange: idealRange.End,
                        currentValue: value,
                        chemicalColor: WaterTestExtensions.ToMvxColor(type),
                        beginColor: Constants.Colors.InStoreGradientBeginColor,
                        endColor: Constants.Colors.InStoreGradientEndColor,
                        fAQs: faqs);
                    break;
                // Reached for any WaterTestType not listed above; the exception carries the
                // parameter name, the rejected value and a message naming it, so no partly built
                // model is returned.
                default:
					throw new System.ArgumentOutOfRangeException(nameof(type), type, $"Missing handling for {type}");
			}

            // Set after the switch because the constructor takes no type; model is non-null here
            // since every path that does not throw assigns it.
            model.WaterTestType = type;
            return model;
        }
    }
}
