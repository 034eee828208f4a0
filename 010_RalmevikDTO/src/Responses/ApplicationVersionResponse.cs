/*
 * Minimum supported and recommended app versions, mapped to snake_case JSON keys and kept as raw
 * strings.
 */
using Newtonsoft.Json;

namespace Ralmevik.DTO.Responses
{
    public class ApplicationVersionResponse
    {
        [JsonProperty("minimum_supported_version")]
        public string MinimumSupportedVersion { get; set; }

        [JsonProperty("minimum_recommended_version")]
        public string MinimumRecommendedVersion { get; set; }
    }
}
