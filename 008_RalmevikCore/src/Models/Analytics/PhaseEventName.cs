/*
 * Names analytics phase events; each Description attribute repeats its member name as text.
 */
using System.ComponentModel;

namespace Ralmevik.Core.Models.Analytics
{
    public enum PhaseEventName
    {
        [Description("WaterTestExecutionTime")]
        WaterTestExecutionTime
    }
}
