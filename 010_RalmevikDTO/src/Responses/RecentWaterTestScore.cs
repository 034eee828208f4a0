/*
 * Holds a pool profile's latest water test. The quality score and test date arrive as strings, not
 * as numbers or dates.
 */
using Newtonsoft.Json;

namespace Ralmevik.DTO.Responses
{
    public class RecentWaterTestScore
    {
        [JsonProperty("pool_profileID")]
        public string PoolProfileId { set; get; }

        [JsonProperty("waterQualityScore")]
        public string WaterQualityScore { set; get; }

        [JsonProperty("waterTestDate")]
        public string WaterTestDate { set; get; }
    }
}
