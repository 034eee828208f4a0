using Foundation;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Cells.Account;
using Ralmevik.iOS.Tools.Extensions;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using System.Collections.Generic;
using UIKit;

namespace Ralmevik.iOS.Views.Account
{
    /// <summary>
    /// Detail of one perk transaction, followed by its rewards or an empty-state row.
    /// </summary>
    public class PerkTransactionDetailListViewController : BaseListViewController<PerkTransactionDetailListViewModel>
    {
        public PerkTransactionDetailListViewController()
        {

        }

        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                yield return new CellMapping<PerkRewardCellViewModel>(nameof(PerkRewardCellViewModel), UINib.FromName(nameof(PerkRewardTableViewCell), NSBundle.MainBundle));
                yield return new CellMapping<PerkTransactionDetailCellViewModel>(nameof(PerkTransactionDetailCellViewModel), UINib.FromName(nameof(PerkTransactionDetailTableViewCell), NSBundle.MainBundle));
                // The empty-state key comes from the empty-state view model type, but the mapping
                // uses the reward cell view model type.
                yield return new CellMapping<PerkRewardCellViewModel>(GetKeyFromViewType<EmptyStateCellViewModel>(), UINib.FromName(nameof(EmptyStateTableViewCell), NSBundle.MainBundle));
            }
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // Detail rows show touch effects no longer; reward rows keep them.
            TableView.RemoveItemTouchEffects<PerkTransactionDetailCellViewModel>();
        }

    }
}
