/*
 * Navigation data for one treatment plan, with two flags telling which water test flow opened it.
 */
using Ralmevik.DTO;

namespace Ralmevik.Core.Routing.Parameters
{
    public class TreatmentPlanParameter
    {
        public bool IsShownWithinWaterTestFlow { get; set; }

        public WaterTreatmentPlan? TreatmentPlan { get; set; }

        public bool IsShownFromAsistantWaterTestFlow { get; set; } = false;
    }
}
