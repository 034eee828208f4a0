/*
 * Delivery options serialized as strings whose EnumMember labels equal the member names, numbered
 * 0 to 2.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace Ralmevik.DTO.Enums
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum DeliveryMethod
    {
        [EnumMember(Value = "PickUpAtStore")]
        PickUpAtStore,
        [EnumMember(Value = "ShipToAddress")]
        ShipToAddress,
        [EnumMember(Value = "ShipToStore")]
        ShipToStore,
    }
}
