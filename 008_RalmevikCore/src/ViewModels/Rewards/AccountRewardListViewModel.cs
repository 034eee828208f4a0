/*
 * Backs the account's paged list of rewards: each fetched page of Reward items becomes one
 * tappable list cell, or a single empty-state cell when the page has no items. The base class
 * fetches the pages through FetchPageAsync and keeps a running cache of every reward loaded so
 * far. Tapping a cell sends the reward's position in that cache, along with the cache itself, to
 * the barcode detail screen.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using System.Linq;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.DTO;

namespace Ralmevik.Core.ViewModels.Rewards
{
    public class AccountRewardListViewModel : BaseRewardsListViewModel<Reward>
	{
        protected override string EmptyStateTitle => Strings.Youre_almost_there;
        protected override string EmptyStateMessage => Strings.Visit_www_ralmevikpool_com_or_find_a_nearby_Ralmevik;
        protected override string EmptyStateImage => "img_emptyrewards";
        protected override string ClickEventName => AnalyticsHelper.RedeemRewardBarcodeEvent;

        public AccountRewardListViewModel(IAggregatedServices services)
            : base(services)
        {
            ViewTitle = Strings.PerksRewards;
        }

        public override Task<List<BaseCellViewModel>> GetCellViewModelsAsync(IPaginationInfo<Reward> response)
        {
            // A null or empty page gives a one-item list holding the shared empty-state cell,
            // never an empty list.
            if (response.Items == null || !response.Items.Any())
            {
                return Task.FromResult(new List<BaseCellViewModel> { NoDataCellViewModel });
            }
            
            // The used flag comes from whether UsedDate has a value, and each closure captures its
            // own reward i, so a tap navigates with that exact item.
            return Task.FromResult(new List<BaseCellViewModel>(response.Items.Select(i => new RewardListCellViewModel(i.Title, i.Date, i.ExpirationDate, i.UsedDate.HasValue, () => NavigateToBarcodeDetailAsync(i)))));
        }

        protected override Task<IPaginationInfo<Reward>> FetchPageAsync(int pageNumber, int pageSize)
        {
            return RewardsService.GetAllRewardsDataAsync(pageNumber, pageSize);
        }

        /// <summary>
        /// The detail screen gets the whole accumulated cache, so it can show already-fetched
        /// rewards without loading them again.
        /// </summary>
        protected override BarcodeDetailParameter GetNavigationParameter(int selectedIndex, IPaginationInfo<Reward> dataCache)
        {
            return new BarcodeDetailParameter
            {
                ItemIndex = selectedIndex,
                RewardsData = dataCache
            };
        }
		}
	}
