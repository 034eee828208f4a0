/*
 * Builds display data for one water test reading: its title, abbreviation, full scale, ideal band
 * and the colours a gauge draws with. The constructor is protected, so callers get instances only
 * from the two static factories or from a subclass. FromTypeAndValue takes the full scale from the
 * type's ToTestRange and the ideal band from the caller, so the same chemical can be shown against
 * different ideal bands. ForBooleanTests builds a fixed model cast from the number 99 rather than
 * from a named enum member.
 */
using System;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.DTO.Constants;

namespace Ralmevik.Core.Models
{
    public class ChemicalModel
    {
        public WaterTestType WaterTestType { get; set; }
        public string? Abbreviation { get; set; }
        public string? Name { get; set; }
        public float MinRange { get; set; }
        public float MaxRange { get; set; }
        public float MinIdealRange { get; set; }
        public float MaxIdealRange { get; set; }
        public System.Drawing.Color ChemicalColor { get; set; }
        public System.Drawing.Color BeginGradientColor { get; set; }
        public System.Drawing.Color EndGradientColor { get; set; }

        /// <summary>
        /// Takes every value except WaterTestType, which each factory sets afterwards, so a model
        /// built straight from this constructor keeps the enum's default until a caller sets it.
        /// </summary>
        protected ChemicalModel(string? name, string? abbreviation, float minRange,
            float maxRange, float minIdealRange, float maxIdealRange,
            System.Drawing.Color chemicalColor,
            System.Drawing.Color beginColor, System.Drawing.Color endColor)
        {
            Name = name;
            Abbreviation = abbreviation;
            MinRange = minRange;
            MaxRange = maxRange;
            MinIdealRange = minIdealRange;
            MaxIdealRange = maxIdealRange;
            ChemicalColor = chemicalColor;
            BeginGradientColor = beginColor;
            EndGradientColor = endColor;
        }

        /// <summary>
        /// Uses a fixed scale of 0 to 8, an ideal band of 0 to 0, an empty abbreviation, white as
        /// the chemical colour and the in-store gradient pair. Title and WaterTestType both come
        /// from the same cast of 99, so they stay consistent with each other.
        /// </summary>
        public static ChemicalModel ForBooleanTests()
        {
                // The object initializer runs after the constructor, because the constructor has
                // no parameter for the test type.
                return new ChemicalModel(((WaterTestType)99).ToTitle(), string.Empty, 0, 8, 0, 0, Colors.White, Colors.InStoreGradientBeginColor, Colors.InStoreGradientEndColor)
                {
                    WaterTestType = (WaterTestType)99,
                };
        }

        /// <summary>
        /// Every branch passes the same title, abbreviation, full scale, ideal band and chemical
        /// colour, all taken from the type or from idealRange. The branches differ only in the
        /// gradient pair. pH, Alkalinity, FreeAvailableChlorine and CyanuricAcid each get their own
        /// pair. Every other listed type uses the in-store pair. For example, pH is given its
        /// ToTestRange start and end as MinRange and MaxRange, idealRange.Start and End as
        /// MinIdealRange and MaxIdealRange, and the PH gradient colours.
        /// </summary>
        public static ChemicalModel FromTypeAndValue(WaterTestType type, WaterTestRange idealRange)
        {
            ChemicalModel? model = null;

            // Fetched once, before the switch, and shared by every branch as the gauge's outer
            // scale.
            var range = type.ToTestRange();

            switch (type)
            {
                case WaterTestType.pH:
                    model = new ChemicalModel(type.ToTitle(),
                        type.ToAbbreviation(), range.Start, range.End,
                        idealRange.Start, idealRange.End,
                        type.ToMvxColor(),
                        Colors.PHGradientBeginColor, Colors.PHGradientEndColor);
                    break;
                case WaterTestType.Alkalinity:
                    model = new ChemicalModel(type.ToTitle(),
                        type.ToAbbreviation(), range.Start, range.End,
                        idealRange.Start, idealRange.End,
                        type.ToMvxColor(),
                        Colors.ALKradientBeginColor, Colors.ALKradientEndColor);
                    break;
                case WaterTestType.FreeAvailableChlorine:
                    model = new ChemicalModel(type.ToTitle(),
                        type.ToAbbreviation(), range.Start, range.End,
                        idealRange.Start, idealRange.End,
                        type.ToMvxColor(),
                        Colors.FACGradientBeginColor, Colors.FACGradientEndColor);
                    break;
                case WaterTestType.CyanuricAcid:
                    model = new ChemicalModel(type.ToTitle(),
                        type.ToAbbreviation(), range.Start, range.End,
                        idealRange.Start, idealRange.End,
                        type.ToMvxColor(),
                        Colors.CYAGradientBeginColor, Colors.CYAGradientEndColor);
                    break;
                case WaterTestType.CalciumHardness:
                case WaterTestType.DissolvedSolids:
                    model = new ChemicalModel(type.ToTitle(),
                        type.ToAbbreviation(), range.Start, range.End,
                        idealRange.Start, idealRange.End,
                        type.ToMvxColor(),
                        Colors.InStoreGradientBeginColor, Colors.InStoreGradientEndColor);
                    break;
                case WaterTestType.Borates:
                    model = new ChemicalModel(type.ToTitle(),
                        type.ToAbbreviation(), range.Start, range.End,
                        idealRange.Start, idealRange.End,
                        type.ToMvxColor(),
                        Colors.InStoreGradientBeginColor, Colors.InStoreGradientEndColor);
                    break;
                case WaterTestType.AvailableChlorine:
                case WaterTestType.Phosphates:
                    model = new ChemicalModel(type.ToTitle(),
                        type.ToAbbreviation(), range.Start, range.End,
                        idealRange.Start, idealRange.End,
                        type.ToMvxColor(),
                        Colors.InStoreGradientBeginColor, Colors.InStoreGradientEndColor);
                    break;
                case WaterTestType.Iron:
                    model = new ChemicalModel(type.ToTitle(),
                        type.ToAbbreviation(), range.Start, range.End,
                        idealRange.Start, idealRange.End,
                        type.ToMvxColor(),
                        Colors.InStoreGradientBeginColor, Colors.InStoreGradientEndColor);
                    break;
                case WaterTestType.TEMP:
                    model = new ChemicalModel(type.ToTitle(),
                        type.ToAbbreviation(), range.Start, range.End,
                        idealRange.Start, idealRange.End,
                        type.ToMvxColor(),
                        Colors.InStoreGradientBeginColor, Colors.InStoreGradientEndColor);
                    break;
                case WaterTestType.Biguanides:
                case WaterTestType.Bromine:
                case WaterTestType.Salt:
                    model = new ChemicalModel(type.ToTitle(),
                        type.ToAbbreviation(), range.Start, range.End,
                        idealRange.Start, idealRange.End,
                        type.ToMvxColor(),
                        Colors.InStoreGradientBeginColor, Colors.InStoreGradientEndColor);
                    break;
                case WaterTestType.General:
                    model = new ChemicalModel(type.ToTitle(),
                        type.ToAbbreviation(), range.Start, range.End,
                        idealRange.Start, idealRange.End,
                        type.ToMvxColor(),
                        Colors.InStoreGradientBeginColor, Colors.InStoreGradientEndColor);
                    break;
                case WaterTestType.Copper:
                    model = new ChemicalModel(type.ToTitle(),
                        type.ToAbbreviation(), range.Start, range.End,
                        idealRange.Start, idealRange.End,
                        type.ToMvxColor(),
                        Colors.InStoreGradientBeginColor, Colors.InStoreGradientEndColor);
                    break;
                // An enum value with no case throws here, so a new WaterTestType must get a case
                // before this factory accepts it.
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, $"Missing handling for {type}");
            }

            // Reached only after a case has assigned the model, because the default branch throws,
            // so model is never null here.
            model.WaterTestType = type;

            return model;
        }
    }
}
