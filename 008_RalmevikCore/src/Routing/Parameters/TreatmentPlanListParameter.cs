/*
 * Navigation data for a treatment plan list: a pool id, the selected date, and optional treatment
 * plan dates keyed by string.
 */
using System;
using System.Collections.Generic;

namespace Ralmevik.Core.Routing.Parameters
{
    public class TreatmentPlanListParameter
    {
        public string PoolId { get; set; } = null!;

        public DateTime SelectedDate { get; set; }

        public Dictionary<string, DateTime>? TreatmentPlans { get; set; }
    }
}
