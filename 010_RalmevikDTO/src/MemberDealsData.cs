/*
 * Pairs an offer count with the list of available MemberDeal entries.
 */
using System.Collections.Generic;

namespace Ralmevik.DTO
{
    public class MemberDealsData
    {
        public int OffersTotal { get; set; }

        public List<MemberDeal> Available { get; set; }
    }
}
