/*
 * Card kinds, written to and read from JSON as member names, not integers.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ralmevik.DTO.Constants
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum CardType
    {
        General,
        Info,
        Reward,
        Offer
    }
}
