/*
 * Shows a list of perk rewards through the base list controller, which picks each row's layout
 * from these mappings. Reward rows use the reward list nib and empty-state rows use the
 * empty-state nib, each keyed by its view model's type name.
 */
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
    public class PerkRewardsListViewController : BaseListViewController<PerkRewardsListViewModel>
    {
        public PerkRewardsListViewController()
        {
            
        }
        /// <summary>
        /// Used when the controller is created from a native handle, which goes to the base
        /// unchanged.
        /// </summary>
        public PerkRewardsListViewController(nint handle) : base(handle)
        {
        }

        /// <summary>
        /// Used when the layout comes from a named nib, whose name goes to the base unchanged.
        /// </summary>
        public PerkRewardsListViewController(string nibName) : base(nibName)
        {
        }

        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                // Core's reward rows are RewardListCellViewModel; the summary sits in the perks tab.
                yield return new CellMapping<RewardListCellViewModel>(nameof(RewardListCellViewModel), UINib.FromName("RewardListTableViewCell", NSBundle.MainBundle));
                yield return new CellMapping<EmptyStateCellViewModel>(nameof(EmptyStateCellViewModel), UINib.FromName("EmptyStateTableViewCell", NSBundle.MainBundle));
            }
        }
    }
}
