/*
 * Review totals: a count, an average score, and counts per star key.
 */
using System;
using System.Collections.Generic;

namespace Ralmevik.DTO.Yotpo
{
    public class Bottomline
    {
        public int TotalReview { get; set; }
        public double AverageScore { get; set; }
        public Dictionary<string, int> StarDistribution { get; set; }

        /// <summary>
        /// Doubles, rounds away from zero, then halves. 4.25 gives 8.5, which rounds to 9, so 4.5;
        /// 4.2 gives 8.4, which rounds to 8, so 4.0.
        /// </summary>
        public double AverageScoreRoundedToNearestHalf()
        {
            return Math.Round(this.AverageScore * 2, MidpointRounding.AwayFromZero) / 2;
        }
    }
}
