/*
 * Declares the item status and periodicity enums, serialized as strings through
 * StringEnumConverter. The EnumMember values give the exact JSON text, capitals and spaces
 * included.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;


namespace Ralmevik.DTO.Salesforce
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ItemStatusEnum
    {
        [EnumMember(Value = "Processing")]
        Processing,
        [EnumMember(Value = "Cancelled")]
        Cancelled,
        [EnumMember(Value = "Shipped")]
        Shipped,
        /// <summary>
        /// The JSON text contains a space, so JSON carries "Picked Up" rather than the member name.
        /// </summary>
        [EnumMember(Value = "Picked Up")]
        PickedUp,
        [EnumMember(Value = "Returned")]
        Returned,
        [EnumMember(Value = "Total")]
        Total,
        [EnumMember(Value = "Ready For Pickup")]
        ReadyForPickup
    }

    [JsonConverter(typeof(StringEnumConverter))]
    public enum SorPeriodicityEnum
    {
        [EnumMember(Value = "week")]
        Week,
        [EnumMember(Value = "month")]
        Month
    }
}
