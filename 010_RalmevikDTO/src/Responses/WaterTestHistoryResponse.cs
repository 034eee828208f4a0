/*
 * Water test history for a date range, plus the pools it covers; both range dates are read by a
 * custom converter that tries a compact timestamp layout first and falls back to general date
 * parsing.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Ralmevik.DTO.Responses
{
    public class WaterTestHistory
    {
        [JsonConverter(typeof(IsoDateFormat))]
        public DateTime StartDate { get; set; }

        [JsonConverter(typeof(IsoDateFormat))]
        public DateTime EndDate { get; set; }

        public List<WaterTest> WaterTests { get; set; }

        public List<WaterTestScore> WaterTestScores { get; set; }
    }


    public class IsoDateFormat : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            return;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            string value = (string)reader.Value;

            // The exact layout is eight date digits, a space, six time digits, a dot and three
            // millisecond digits; any other text goes to Convert.ToDateTime, which uses the
            // current culture and throws on text it cannot parse.
            if (!DateTime.TryParseExact(value, "yyyyMMdd HHmmss.fff", null, DateTimeStyles.AdjustToUniversal, out DateTime result))
                return Convert.ToDateTime(value);

            return result;
        }

        /// <summary>
        /// CanConvert checks for string, but the attribute on each property selects this converter
        /// directly.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return (objectType == typeof(string));
        }
    }

    /// <summary>
    /// Bundles the RelateId, the pools and their test history in one reply.
    /// </summary>
    public class WaterTestHistoryResponse
    {
        public string RelateId { get; set; }
        public List<Pool> Pools { get; set; }
        public WaterTestHistory WaterTestHistory { get; set; }


    }
}
