/*
 * A points balance and the points still needed for the next goal, both as floats.
 */
namespace Ralmevik.DTO
{
    public class PerksPoints
    {
        public float CurrentRewardPoints { get; set; }

        public float PointsToNextGoal { get; set; }
    }
}
