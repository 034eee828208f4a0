/*
 * Envelope wrapping one WaterTreatmentPlan under the same name.
 */
namespace Ralmevik.DTO.Responses
{
    public class TreatmentPlanResponse
    {
        public WaterTreatmentPlan WaterTreatmentPlan { get; set; }
    }
}
