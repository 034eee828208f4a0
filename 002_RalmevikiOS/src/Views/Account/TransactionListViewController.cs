/*
 * Lists transactions in a table outlet from the layout, which takes the place of the base list's
 * table. Pull-to-refresh is turned on, and each transaction row is keyed by its view model's type
 * name and shown with the transaction cell nib.
 */
using Ralmevik.Core.ViewModels.Cells;
using Foundation;
using Ralmevik.Core.Constants;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Interfaces.Commands;
using Ralmevik.Core.Services.Interfaces;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Core.ViewModels.Cells.Account;
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Models;
using Ralmevik.DTO.Responses;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Interfaces;
using Ralmevik.iOS.Tools.Extensions;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Cells;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using UIKit;

namespace Ralmevik.iOS.Views.Account
{
    [Register("TransactionListViewController")]
    public class TransactionListViewController : BaseListViewController<TransactionListViewModel>
    {
        #region Outlets

        [Outlet]
        private UITableView TransactionListTableView { get; set; }
        #endregion

        /// <summary>
        /// Disposes the table outlet and clears it; if it is already null, nothing happens.
        /// </summary>
        private void ReleaseDesignerOutlets()
        {
            if (TransactionListTableView != null)
            {
                TransactionListTableView.Dispose();
                TransactionListTableView = null;
            }
        }

        /// <summary>
        /// Turns on the base list's refresh control for this screen.
        /// </summary>
        public override bool ShouldSupportRefreshControl => true;
        /// <summary>
        /// Every TableView use in this class and in the base list controller goes to this outlet.
        /// </summary>
        public override UITableView TableView => TransactionListTableView;
        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                yield return new CellMapping<TransactionCellViewModel>(nameof(TransactionCellViewModel), UINib.FromName(nameof(TransactionTableViewCell), NSBundle.MainBundle));
            }
        }

    }
}
