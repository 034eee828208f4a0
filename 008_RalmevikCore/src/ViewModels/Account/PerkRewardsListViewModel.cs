/*
 * Holds the loyalty response handed in on navigation for the perk rewards list; Prepare stores it
 * and the barcode command is created lazily.
 */
using System.Collections.Generic;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels.Account
{
    public class PerkRewardsListViewModel : BaseListViewModel, IMvxViewModel<LoyaltyResponseParameter>
    {
        private LoyaltyResponse _loyaltyResponse;
        private List<BaseCellViewModel> _perksBalanceTitleHeaderCell;
        private ExpandableBarCodeViewModel _expandableBarCodeViewModel;
        private IMvxAsyncCommand<BaseCellViewModel> _setBarCodeView;

        public PerkRewardsListViewModel(IAggregatedServices aggregatedServices) : base(aggregatedServices)
        {
        }
        
        /// <summary>
        /// Built on first read and cached in its field, so every binding gets the same command
        /// instance.
        /// </summary>
        public IMvxAsyncCommand<BaseCellViewModel> SetBarCodeView => _setBarCodeView ?? (_setBarCodeView = new MvxAsyncCommand<BaseCellViewModel>(async cellViewModel =>
        {
        }));

        public void Prepare(LoyaltyResponseParameter parameter)
        {
            // Reads LoyaltyResponse straight off the parameter, so a null parameter throws here.
            _loyaltyResponse = parameter.LoyaltyResponse;
        }
    }
}
