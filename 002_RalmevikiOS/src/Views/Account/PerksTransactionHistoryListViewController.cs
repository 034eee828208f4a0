using MvvmCross.Platforms.Ios.Presenters.Attributes;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.iOS.View.Base;
using System.Collections.Generic;
using Ralmevik.iOS.Tools.Helpers;
using Foundation;
using UIKit;
using Ralmevik.iOS.Tools.Extensions;
using Ralmevik.Core.ViewModels.Cells.Account;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.Views.Cells;

namespace Ralmevik.iOS.Views.Account
{

    /// <summary>
    /// Presented modally inside its own navigation controller.
    /// </summary>
    [MvxModalPresentation(WrapInNavigationController = true)]
    public class PerksTransactionHistoryListViewController : BaseListViewController<PerksTransactionHistoryListViewModel>
    {
        public PerksTransactionHistoryListViewController()
        {

        }

        /// <summary>
        /// Shown full screen with nothing under it to go back to, so it carries a close button;
        /// the base controller sets the bar's left button on every appearance, so it goes after.
        /// </summary>
        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);
            AddNavigationBarItem(UIImage.FromBundle("ic_close"), ApplicationNavigationBarSide.Left, OnBackButtonClicked);
        }

        /// <summary>
        /// Perk transaction rows; the load-more and empty-state rows use the cells named after them.
        /// </summary>
        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                yield return new CellMapping<PerksTransactionCellViewModel>(nameof(PerksTransactionCellViewModel), UINib.FromName(nameof(PerkTransactionTableViewCell), NSBundle.MainBundle));
            }
        }

    }
}
