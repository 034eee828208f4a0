/*
 * A score taken at a time for a results id. Score is read from the JSON key water_test_score.
 */
using Newtonsoft.Json;
using System;

namespace Ralmevik.DTO
{
    public class WaterTestScore
    {
        public DateTime TimeStamp { get; set; }
        public int ResultsId { get; set; }
        [JsonProperty("water_test_score")]
        public double Score { get; set; }
    }
}
