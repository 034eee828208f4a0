/*
 * Card kinds as JSON strings; MasterCard is written as "Master Card" and the rest by name,
 * numbered 0 to 5.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace Ralmevik.DTO.Enums
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum CreditCardType
    {
        [EnumMember(Value = "Master Card")]
        MasterCard,
        Visa,
        Amex,
        Discover,
        ApplePay,
        Unknown
    }
}
