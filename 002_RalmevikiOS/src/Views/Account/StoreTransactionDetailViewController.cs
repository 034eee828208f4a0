using Foundation;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Core.ViewModels.Cells.Account;
using Ralmevik.Core.ViewModels.Cells.MyPool;
using Ralmevik.iOS.Tools.Extensions;
using Ralmevik.iOS.Tools.Helpers;
using System.Collections.Generic;
using UIKit;

namespace Ralmevik.iOS.Views.Account
{
    /// <summary>
    /// Store transaction detail with a header, a summary row, item rows and a nothing-to-show row.
    /// </summary>
    public class StoreTransactionDetailViewController : Ralmevik.iOS.View.Base.BaseListViewController<StoreTransactionDetailViewModel>
    {
        public StoreTransactionDetailViewController()
        {

        }

        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                yield return new CellMapping<StoreTransactionDetailSummaryViewModel>(nameof(StoreTransactionDetailSummaryViewModel), UINib.FromName(nameof(StoreTransactionDetailSummaryTableViewCell), NSBundle.MainBundle));
                yield return new CellMapping<StoreTransactionItemCellViewModel>(nameof(StoreTransactionItemCellViewModel), UINib.FromName(nameof(StoreTransactionItemTableViewCell), NSBundle.MainBundle));
                // The nothing-to-show key is paired with the item cell view model type.
                yield return new CellMapping<StoreTransactionItemCellViewModel>(nameof(PerkNothingToShowCellViewModel), UINib.FromName(nameof(PerkNothingToShowTableViewCell), NSBundle.MainBundle));
                yield return new CellMapping<StoreTransactionDetailHeaderCellViewModel>(nameof(StoreTransactionDetailHeaderCellViewModel), UINib.FromName(nameof(StoreTransactionDetailHeaderTableViewCell), NSBundle.MainBundle));
            }
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // The header row keeps no touch effect because it is not tappable.
            TableView.RemoveItemTouchEffects<StoreTransactionDetailHeaderCellViewModel>();
        }
    }
}
