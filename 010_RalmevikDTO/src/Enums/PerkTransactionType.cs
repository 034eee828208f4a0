/*
 * Perk transaction kinds as JSON strings; Return is 1, so Redemption is 5, and two members use
 * spaced or hyphenated labels.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace Ralmevik.DTO.Enums
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum PerkTransactionType
    {
        Return = 1,
        Purchase,
        [EnumMember(Value = "Point Adjustment")]
        PointAdjustment,
        [EnumMember(Value = "Sign-Up Bonus")]
        SignUpBonus,
        Redemption,
    }
}
