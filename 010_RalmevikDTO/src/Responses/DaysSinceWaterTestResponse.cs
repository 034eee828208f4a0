/*
 * Reads the number of days since the last water test as an integer.
 */
using Newtonsoft.Json;

namespace Ralmevik.DTO.Responses
{
    public class DaysSinceWaterTestResponse
    {
        [JsonProperty("no_of_days_since_last_watertest")]
        public int DaysSinceLastWaterTest { get; set; }
    }
}
