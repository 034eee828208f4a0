/*
 * A treatment plan for a results id, holding a score, prescriptions and the pool profile. It takes
 * part in caching through ICachedEntity<string>.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Ralmevik.DTO
{
    public class WaterTreatmentPlan : ICachedEntity<string>
    {
        public const string StaticTreatmentPlanId = "WaterTreatmentPlanId";
        public string ResultsId { get; set; }

        public int WaterTestScore { get; set; }
        public List<Prescription> Prescriptions { get; set; }

        /// <summary>
        /// Not serialized; it lives only in memory.
        /// </summary>
        [JsonIgnore]
        public DateTime DateLastCached { get; set; }

        public PoolProfile PoolProfile { get; set; }

        #region Explicit ICachedEntity Implementations

        /// <summary>
        /// Every plan reports the same constant, StaticTreatmentPlanId, as its cache id and ignores
        /// sets, so all plans share one key.
        /// </summary>
        string ICachedEntity<string>.Id { get => StaticTreatmentPlanId; set { } }

        #endregion
    }
}
