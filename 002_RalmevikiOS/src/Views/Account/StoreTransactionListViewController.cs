/*
 * Lists store transactions and perk transactions in one table through the base list controller.
 * Each row's view model type name is its key for picking a nib, and there is also an empty-state
 * row.
 */
using System.Collections.Generic;
using Foundation;
using Ralmevik.Core.Constants;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.Views.Cells;
using Ralmevik.iOS.Tools.Extensions;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using UIKit;

namespace Ralmevik.iOS.Views.Account
{
    public class StoreTransactionListViewController : BaseListViewController<StoreTransactionListViewModel>
    {
        public StoreTransactionListViewController()
        {

        }

        public override void ViewDidLoad()
        {
            // Adds nothing to the base setup.
            base.ViewDidLoad();

        }

        /// <summary>
        /// Both transaction kinds are mapped, so store and perk rows can sit in the same list, each
        /// with its own cell nib.
        /// </summary>
        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                yield return new CellMapping<StoreTransactionCellViewModel>(nameof(StoreTransactionCellViewModel), UINib.FromName(nameof(StoreTransactionTableViewCell), NSBundle.MainBundle));
                yield return new CellMapping<PerksTransactionCellViewModel>(nameof(PerksTransactionCellViewModel), UINib.FromName(nameof(PerkTransactionTableViewCell), NSBundle.MainBundle));
                yield return new CellMapping<EmptyStateCellViewModel>(nameof(EmptyStateCellViewModel), UINib.FromName(nameof(EmptyStateTableViewCell), NSBundle.MainBundle));
            }
        }

    }
}
