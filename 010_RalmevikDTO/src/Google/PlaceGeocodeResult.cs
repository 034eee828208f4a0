/*
 * Envelope holding any number of place results under Results.
 */
using System.Collections.Generic;

namespace Ralmevik.DTO.Google
{
    public class PlaceGeocodeResult
    {
        public List<GoogleResult> Results { get; set; }
    }
}
