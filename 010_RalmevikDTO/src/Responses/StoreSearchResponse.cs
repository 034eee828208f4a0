/*
 * Search location and radius as strings, center coordinates as floats, and the matching stores.
 */
using System.Collections.Generic;

namespace Ralmevik.DTO.Responses
{
    public class StoreSearchResponse
    {
        public string Location { get; set; }
        public string Radius { get; set; }
        public float Latitude { get; set; }
        public float Longitude { get; set; }
        public List<RalmevikStore> StoreLocations { get; set; }
    }
}
