using Foundation;
using Ralmevik.Core.Constants;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Cells.Account;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Tools.Extensions;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using System.Collections.Generic;
using UIKit;

namespace Ralmevik.iOS.Views.Account
{
    /// <summary>
    /// Perk rewards list with a summary row, reward rows and an empty-state row.
    /// </summary>
    public class PerkRewardsListViewController : BaseListViewController<PerkRewardsListViewModel>
    {
        public PerkRewardsListViewController()
        {
            
        }
        public PerkRewardsListViewController(nint handle) : base(handle)
        {
        }

        public PerkRewardsListViewController(string nibName) : base(nibName)
        {
        }

        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                yield return new CellMapping<PerkRewardSummaryCellViewModel>(nameof(PerkRewardSummaryCellViewModel), UINib.FromName(nameof(PerkRewardSummaryTableViewCell), NSBundle.MainBundle));
                yield return new CellMapping<PerkRewardCellViewModel>(nameof(PerkRewardCellViewModel), UINib.FromName(nameof(PerkRewardTableViewCell), NSBundle.MainBundle));
                // The empty-state row is keyed by the key of the empty-state view model type, but
                // it is registered under the reward cell view model type.
                yield return new CellMapping<PerkRewardCellViewModel>(GetKeyFromViewType<EmptyStateCellViewModel>(), UINib.FromName(nameof(EmptyStateTableViewCell), NSBundle.MainBundle));
            }
        }
    }
}
