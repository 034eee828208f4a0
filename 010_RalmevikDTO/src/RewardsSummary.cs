/*
 * Integer points, points to the next goal, a perk total and a nullable perk expiry date.
 * PerkStepValue is a type constant of 20.
 */
using System;

namespace Ralmevik.DTO
{
    public class RewardsSummary
    {
        public const int PerkStepValue = 20;

        public int CurrentRewardPoints { get; set; }

        public int PointsToNextGoal { get; set; }

        public int PoolPerksTotal { get; set; }

        public DateTime? NearPerksExpirationDate { get; set; }
    }
}
