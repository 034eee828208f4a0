/*
 * A test type with optional numeric and boolean values; either may be null.
 */
using Ralmevik.DTO.Constants;

namespace Ralmevik.DTO
{
    public class WaterTestValueSummary
    {
        public bool? BooleanTestValue { get; set; }
        public float? Value { get; set; }
        public WaterTestType WaterTestType { get; set; }
    }
}
