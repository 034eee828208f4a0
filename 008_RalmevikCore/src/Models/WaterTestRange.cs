/*
 * Numeric range given by float Start and End bounds.
 */
namespace Ralmevik.Core.Models
{
    public class WaterTestRange
    {
        public float Start { get; set; }
        public float End { get; set; }
    }
}
