/*
 * Latitude and longitude, mapped to the short JSON keys lat and lng.
 */
using Newtonsoft.Json;

namespace Ralmevik.DTO.Google
{
    public class GoogleCoordinates
    {
        [JsonProperty("lat")]
        public double Latitude { get; set; }

        [JsonProperty("lng")]
        public double Longitude { get; set; }
    }
}
