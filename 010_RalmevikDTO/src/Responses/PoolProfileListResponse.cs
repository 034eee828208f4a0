/*
 * Envelope for a list of pool profiles under PoolProfiles.
 */
using System.Collections.Generic;

namespace Ralmevik.DTO.Responses
{
    public class PoolProfileListResponse
    {
        public List<PoolProfile> PoolProfiles { get; set; }
    }
}
