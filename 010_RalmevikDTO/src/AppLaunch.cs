/*
 * Groups the application version response with lookup lists of brands, pool surfaces, sanitizers
 * and pool types. Every list except PoolTypes is a List<Brand>, and any list stays null unless it
 * is set.
 */
using Ralmevik.DTO.Constants;
using Ralmevik.DTO.Responses;
using System.Collections.Generic;

namespace Ralmevik.DTO
{
    public class AppLaunch
    {
        public ApplicationVersionResponse Version { get; set; }

        public List<Brand> PoolSurfaces { get; set; }

        public List<Brand> PoolSanitizers { get; set; }

        public List<PoolType> PoolTypes { get; set; }

        public List<Brand> ChlorinatorBrands { get; set; }

        public List<Brand> CleanerBrands { get; set; }

        public List<Brand> CoverBrands { get; set; }

        public List<Brand> FilterBrands { get; set; }

        public List<Brand> HeaterBrands { get; set; }

        public List<Brand> LightBrands { get; set; }

        public List<Brand> PumpBrands { get; set; }
    }
}
