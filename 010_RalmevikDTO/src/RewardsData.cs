/*
 * A rewards snapshot: current points and points to the next goal as doubles, the balance date, the
 * rewards list, and their count.
 */
using System;
using System.Collections.Generic;

namespace Ralmevik.DTO
{
    public class RewardsData
    {
        public double CurrentRewardPoints { get; set; }

        public double PointsToNextGoal { get; set; }

        public DateTime DateOfBalance { get; set; }
        public List<Reward> Rewards { get; set; }
        public int RewardsTotal { get; set; }
    }
}
