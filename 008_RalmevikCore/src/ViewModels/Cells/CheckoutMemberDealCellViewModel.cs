/*
 * Shows a member deal in checkout using the deal list cell's layout, with a fixed icon, the
 * chevron hidden and selection handling turned off.
 */
using Ralmevik.DTO;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class CheckoutMemberDealCellViewModel : MemberDealListCellViewModel
    {
        public readonly MemberDeal Deal;

        public override bool HandleSelection => false;

        public CheckoutMemberDealCellViewModel(MemberDeal deal) : base(deal.OfferTitle, deal.OfferDescriptionText, "res:ic_ralmevikicon", deal.OfferExpirationDate, null)
        {
            ChevronVisible = false;
            Deal = deal;
        }
    }
}
