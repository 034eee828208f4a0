/*
 * Shows member deals as list cells, building on the shared rewards list base. FetchPageAsync gets
 * a page from RewardsService and cuts it down to the one deal that expires first.
 * GetCellViewModelsAsync turns that page into cells, and tapping a cell opens barcode detail.
 * GetNavigationParameter passes the chosen index and the cached page to that screen. ViewAppearing
 * reloads the list each time the view appears.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO;

namespace Ralmevik.Core.ViewModels.Rewards
{
    public class MemberDealListViewModel : BaseRewardsListViewModel<MemberDeal>
	{
		/**************************************************************************/
		// Properties
		/**************************************************************************/

		protected override string EmptyStateTitle => Strings.Oops_Client;
		protected override string EmptyStateMessage => Strings.Deals_are_in_the_works__check_back_soon_;
		protected override string EmptyStateImage => "img_emptydeals";
		protected override string ClickEventName => AnalyticsHelper.RedeemMemberDealBarcodeEvent;


        /**************************************************************************/
		// Constructor
		/**************************************************************************/
		
		public MemberDealListViewModel(IAggregatedServices services) : base(services)
		{
			ViewTitle = Strings.Member_Deals;
        }

		public override async void ViewAppearing()
		{
			await GetFromApi(async () => 
			{ 
				await RefreshViewAsync();
			});
		}

		public override Task<List<BaseCellViewModel>> GetCellViewModelsAsync(IPaginationInfo<MemberDeal> response)
		{
			// A null or empty item list gives a single no-data cell instead of an empty list.
			if (response.Items == null || !response.Items.Any())
			{
				return Task.FromResult(new List<BaseCellViewModel> { NoDataCellViewModel });
			}

			return Task.FromResult(response
				.Items.Select(i => new MemberDealListCellViewModel(i.OfferTitle, i.OfferDescriptionText, i.OfferImageUrl, i.OfferExpirationDate, () => NavigateToBarcodeDetailAsync(i))).ToList<BaseCellViewModel>());
		}

		protected override async Task<IPaginationInfo<MemberDeal>> FetchPageAsync(int pageNumber, int pageSize)
		{
			var response = await RewardsService.GetAllMemberDealsDataAsync(pageNumber, pageSize);
			// Empty pages are returned unchanged, so the cell step still shows the no-data cell.
			if (response.Items == null || !response.Items.Any())
			{
				return response;
			}

			// Only the deal with the earliest expiration is kept, and the counts are set to one to
			// match. For deals expiring in five, two and nine days, only the two-day deal is
			// shown.
			return new PaginationInfo<MemberDeal>
            {
                PageStartIndex = response.PageStartIndex,
                PageTotal = 1,
                Items = response.Items.OrderBy(x => x.OfferExpirationDate).Take(1).ToList(),
                TotalResults = 1
            };
		}

		protected override BarcodeDetailParameter GetNavigationParameter(int selectedIndex, IPaginationInfo<MemberDeal> dataCache)
		{
			// The index points into this cached page, which holds at most one deal after
			// FetchPageAsync.
			return new BarcodeDetailParameter { ItemIndex = selectedIndex, MemberDealsData = dataCache };
		}
    }
}
