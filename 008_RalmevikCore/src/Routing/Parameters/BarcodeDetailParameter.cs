/*
 * Navigation data for a barcode detail screen that shows either rewards or member deals, with an
 * item index.
 */
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.DTO;

namespace Ralmevik.Core.Routing.Parameters
{
    public class BarcodeDetailParameter
    {
        public int ItemIndex { get; set; }
        public IPaginationInfo<Reward>? RewardsData { get; set; }
        public IPaginationInfo<MemberDeal>? MemberDealsData { get; set; }

        /// <summary>
        /// True when RewardsData is set. Member deals data is not consulted at all when deciding
        /// the mode.
        /// </summary>
        public bool IsRewardsMode => RewardsData != null;
    }
}
