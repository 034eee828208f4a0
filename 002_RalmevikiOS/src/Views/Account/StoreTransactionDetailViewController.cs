/*
 * Shows a store transaction's products through the base list controller. It maps product rows,
 * empty spacer rows and the empty-state row to their nibs.
 */
using Foundation;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.Views.Cells;
using Ralmevik.iOS.Tools.Extensions;
using Ralmevik.iOS.Tools.Helpers;
using System.Collections.Generic;
using UIKit;

namespace Ralmevik.iOS.Views.Account
{
    public class StoreTransactionDetailViewController : Ralmevik.iOS.View.Base.BaseListViewController<StoreTransactionDetailViewModel>
    {
        public StoreTransactionDetailViewController()
        {

        }

        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                yield return new CellMapping<TransactionProductListCell>(nameof(TransactionProductListCell), UINib.FromName(nameof(TransactionProductListTableViewCell), NSBundle.MainBundle));
                yield return new CellMapping<EmptyCellViewModel>(nameof(EmptyCellViewModel), UINib.FromName(nameof(EmptyTableViewCell), NSBundle.MainBundle));
                yield return new CellMapping<EmptyStateCellViewModel>(nameof(EmptyStateCellViewModel), UINib.FromName(nameof(EmptyStateTableViewCell), NSBundle.MainBundle));
                // The empty view model type is mapped twice, under its own type name above and
                // here under the key "header"; both mappings use the empty cell nib.
                yield return new CellMapping<EmptyCellViewModel>("header", UINib.FromName(nameof(EmptyTableViewCell), NSBundle.MainBundle));
            }
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // The header and footer spacer rows keep no touch effect because they are not tappable.
            TableView.RemoveItemTouchEffects<EmptyCellViewModel>();
        }
    }
}
