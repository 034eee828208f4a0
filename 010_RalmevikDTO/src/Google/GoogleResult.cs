/*
 * One place result, shared by the details and geocode envelopes: id, formatted address, location
 * and address parts.
 */
using System.Collections.Generic;

namespace Ralmevik.DTO.Google
{
    public class GoogleResult
    {
        public string PlaceId { get; set; }
        public string FormattedAddress { get; set; }
        public Geometry Geometry { get; set; }
        public List<AddressComponent> AddressComponents { get; set; }
    }
}
