/*
 * Lists one perk transaction's details through the base list controller. Disclaimer rows,
 * transaction detail rows and the empty-state row are each keyed by their view model's type name
 * and shown with their own nib.
 */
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
    public class PerkTransactionDetailListViewController : BaseListViewController<PerkTransactionDetailListViewModel>
    {
        public PerkTransactionDetailListViewController()
        {

        }

        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                yield return new CellMapping<PerkDetailDisclaimerCellViewModel>(nameof(PerkDetailDisclaimerCellViewModel), UINib.FromName("PerkDetailDisclaimerTableViewCell", NSBundle.MainBundle));
                yield return new CellMapping<PerkTransactionDetailCellViewModel>(nameof(PerkTransactionDetailCellViewModel), UINib.FromName("PerkTransactionDetailTableViewCell", NSBundle.MainBundle));
                yield return new CellMapping<EmptyStateCellViewModel>(nameof(EmptyStateCellViewModel), UINib.FromName("EmptyStateTableViewCell", NSBundle.MainBundle));
            }
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // Runs after the base setup and turns off touch effects only for transaction detail
            // rows, so disclaimer and empty-state rows keep theirs.
            TableView.RemoveItemTouchEffects<PerkTransactionDetailCellViewModel>();
        }

    }
}
