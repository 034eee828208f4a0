/*
 * Water tests and their scores for the range between StartDate and EndDate.
 */
using System;
using System.Collections.Generic;

namespace Ralmevik.DTO
{
    public class WaterTestHistory
    {
        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public List<WaterTest> WaterTests { get; set; }

        public List<WaterTestScore> WaterTestScores { get; set; }
    }
}
