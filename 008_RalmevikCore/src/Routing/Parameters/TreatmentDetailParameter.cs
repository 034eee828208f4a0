/*
 * Navigation data for treatment detail: an optional prescription and an optional pool profile.
 */
using Ralmevik.DTO;

namespace Ralmevik.Core.Routing.Parameters
{
    public class TreatmentDetailParameter
    {
        public Prescription? Prescription { get; set; }

        public PoolProfile? PoolProfile { get; set; }
    }
}
