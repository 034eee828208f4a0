/*
 * Test kinds, water-condition entries such as Water Foaming, and a General entry, serialized by
 * StringEnumConverter through EnumMember labels that often differ from the member names. Implicit
 * numbers run 0 to 25 in declaration order, then ReportedProblems jumps to 99.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ralmevik.DTO.Constants
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum WaterTestType
    {
        [EnumMember(Value = "pH")]
        pH,
        [EnumMember(Value = "Alkalinity")]
        Alkalinity,
        [EnumMember(Value = "Cyanuric Acid")]
        CyanuricAcid,
        /// <summary>
        /// The label differs from the name: this member reads and writes as "Free Chlorine", and
        /// AvailableChlorine below uses "Total Chlorine".
        /// </summary>
        [EnumMember(Value = "Free Chlorine")]
        FreeAvailableChlorine,
        [EnumMember(Value = "Total Chlorine")]
        AvailableChlorine,
        [EnumMember(Value = "Calcium")]
        CalciumHardness,
        [EnumMember(Value = "TDS")]
        DissolvedSolids,
        [EnumMember(Value = "Phosphates")]
        Phosphates,
        [EnumMember(Value = "Iron")]
        Iron,
        [EnumMember(Value = "Copper")]
        Copper,
        [EnumMember(Value = "Salt Level")]
        Salt,
        [EnumMember(Value = "Biguanides")]
        Biguanides,
        [EnumMember(Value = "Bromine")]
        Bromine,
        [EnumMember(Value = "Dirty Filter")]
        DirtyFilter,
        [EnumMember(Value = "Fresh Fill")]
        FreshFill,
        [EnumMember(Value = "Water Foaming")]
        WaterFoaming,
        [EnumMember(Value = "Dark Oily Water Ring")]
        DarkOilyWaterRing,
        [EnumMember(Value = "Cloudy Hazy Water")]
        CloudyHazyWater,
        [EnumMember(Value = "Scale Formation")]
        ScaleFormation,
        [EnumMember(Value = "Surface Stains")]
        SurfaceStains,
        [EnumMember(Value = "Black Algae")]
        BlackAlgae,
        [EnumMember(Value = "Green Yellow Brown Algae")]
        GreenYellowBrownAlgae,
        [EnumMember(Value = "Combined Chlorine")]
        CombinedChlorine,
        [EnumMember(Value = "Borates")]
        Borates,
        /// <summary>
        /// Serialized as "Temperature", not as the member name TEMP.
        /// </summary>
        [EnumMember(Value = "Temperature")]
        TEMP,
        [EnumMember(Value = "General")]
        General,

        /// <summary>
        /// Has no EnumMember label, so its JSON text is the member name; the explicit 99 leaves 26
        /// to 98 unused.
        /// </summary>
        ReportedProblems = 99
    }
}
