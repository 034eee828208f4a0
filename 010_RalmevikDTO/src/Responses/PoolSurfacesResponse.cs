/*
 * Surface options, also modelled with the shared Brand type.
 */
using System.Collections.Generic;

namespace Ralmevik.DTO.Responses
{
    public class PoolSurfacesResponse
    {
        public List<Brand> PoolSurfaces { get; set; }
    }
}
