/*
 * Cacheable completion flag for one step of a treatment plan, keyed by plan and step id.
 */
using Ralmevik.DTO;
using MonkeyCache.FileStore;
using Newtonsoft.Json;

namespace Ralmevik.Core.Models
{
    public class WaterTreatmentStep : ICachedEntity<string>
    {
        public WaterTreatmentStep(string treatmenPlanId, string stepId)
        {
            TreatmentPlanId = treatmenPlanId;
            StepId = stepId;

            Id = GetId(treatmenPlanId, stepId);
        }

        public string Id { get; set; }
        public string StepId { get; set; }
        public string TreatmentPlanId { get; set; }
        public bool IsCompleted { get; set; }
        [JsonIgnore]
        public System.DateTime DateLastCached { get; set; }

        /// <summary>
        /// Joins with a pipe, e.g. "p1" and "s2" give "p1|s2"; a null part becomes empty, so null
        /// and "s2" give "|s2".
        /// </summary>
        public static string GetId(string treatmenPlanId, string stepId) => $"{treatmenPlanId}|{stepId}";
    }
}
