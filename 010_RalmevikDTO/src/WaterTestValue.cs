/*
 * One reading: a timestamp, an optional numeric or boolean value, a store flag and a results id.
 * Timestamp goes through IsoDateFormat in JSON, and LocalTime, which is not serialized, converts
 * it with ToLocalTime.
 */
using Ralmevik.DTO.Responses;
using Newtonsoft.Json;
using System;

namespace Ralmevik.DTO
{
    public class WaterTestValue
    {
        [JsonConverter(typeof(IsoDateFormat))]
        public DateTime Timestamp { get; set; }
        public float? Value { get; set; }
        public bool IsStoreTest { get; set; }
        public string ResultsId { get; set; }
        public bool? BooleanTestValue { get; set; }
        [JsonIgnore] public DateTime LocalTime => Timestamp.ToLocalTime();
    }
}
