/*
 * One water test of a given type: its readings as WaterTestValue entries, a result id, and the id
 * of the pool profile it belongs to.
 */
using Ralmevik.DTO.Constants;
using System.Collections.Generic;

namespace Ralmevik.DTO
{
    public class WaterTest
    {
        public WaterTestType WaterTestType { get; set; }

        public List<WaterTestValue> WaterTestValues { get; set; }

        public string ResultId { get; set; }

        public string PoolProfileId { get; set; }
    }
}
