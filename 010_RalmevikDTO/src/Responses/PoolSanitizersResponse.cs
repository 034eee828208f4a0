/*
 * Sanitizer options, each modelled with the shared Brand type.
 */
using System.Collections.Generic;

namespace Ralmevik.DTO.Responses
{
    public class PoolSanitizersResponse
    {
        public List<Brand> PoolSanitizers { get; set; }
    }
}
