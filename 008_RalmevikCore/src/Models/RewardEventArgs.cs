/*
 * Event arguments that carry a rewards payload to the handlers of an event.
 */
using Ralmevik.DTO;
using System;

namespace Ralmevik.Core.Models
{
    public class RewardEventArgs : EventArgs
    {
        public RewardsData? RewardData { get; set; }

        public RewardEventArgs(RewardsData rewardData) : base()
        {
            RewardData = rewardData;
        }
    }
}
