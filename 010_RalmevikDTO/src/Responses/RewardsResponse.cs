/*
 * Envelope wrapping RewardsData under the Rewards property.
 */
namespace Ralmevik.DTO.Responses
{
    public class RewardsResponse
    {
        public RewardsData Rewards { get; set; }
    }
}
