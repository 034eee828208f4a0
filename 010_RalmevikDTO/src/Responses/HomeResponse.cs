/*
 * Home screen payload: latest water tests, rewards summary, cards, a results id and the customer's
 * pools.
 */
using System.Collections.Generic;

namespace Ralmevik.DTO.Responses
{
    public class HomeResponse
    {
        public TestValues WaterTestValues { get; set; }
        public RewardsSummary Rewards { get; set; }
        public List<Card> Cards { get; set; }
        public string ResultsId { get; set; }
        /// <summary>
        /// Customer pools.
        /// </summary>
        public List<PoolProfile> PoolProfile { get; set; }
    }

    /// <summary>
    /// Wrapper whose LastWaterTest holds a list, not a single test.
    /// </summary>
    public class TestValues
    {
        public List<WaterTest> LastWaterTest { get; set; }
    }
}
