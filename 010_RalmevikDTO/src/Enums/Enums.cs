/*
 * Defines the subscription status, address kind and reactivation type enums, which Newtonsoft.Json
 * reads and writes as lowercase strings. Each enum carries StringEnumConverter, so the JSON holds
 * the EnumMember values rather than member names or numbers.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Ralmevik.DTO.Enums
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum SubscriptionStatusEnum
    {
        [EnumMember(Value = "new")]
        New,

        [EnumMember(Value = "renew")]
        Renew,

        [EnumMember(Value = "updated")]
        Updated,

        [EnumMember(Value = "paused")]
        Paused,

        [EnumMember(Value = "pausedue")]
        Pausedue,

        [EnumMember(Value = "canceldue")]
        Canceldue,

        /// <summary>
        /// The JSON spelling is "cancelled" with two l's, while the member is Canceled, so JSON
        /// input must use the EnumMember text.
        /// </summary>
        [EnumMember(Value = "cancelled")]
        Canceled,

        [EnumMember(Value = "scheduled")]
        Scheduled,

        [EnumMember(Value = "processed")]
        Processed,

        [EnumMember(Value = "cardexpired")]
        CardExpired,

        [EnumMember(Value = "skipped")]
        Skipped,
        [EnumMember(Value = "pending")]
        Pending,
        [EnumMember(Value = "expired")]
        Expired,
        [EnumMember(Value = "outofstock")]
        OutOfStock
    }

    [JsonConverter(typeof(StringEnumConverter))]
    public enum AddressType
    {
        [EnumMember(Value = "shipping")]
        Shipping,
        [EnumMember(Value = "billing")]
        Billing
    }

    [JsonConverter(typeof(StringEnumConverter))]
    public enum SorReactivateType
    {
        /// <summary>
        /// An incoming string that matches none of the listed values makes StringEnumConverter fail
        /// deserialization.
        /// </summary>
        [EnumMember(Value = "remaining")]
        Remaining,
        [EnumMember(Value = "year")]
        Year
    }
}
