/*
 * Shows a transaction's details through the base list controller. Separator rows are mapped by key
 * and nib, confirmation detail rows by view model and cell type, and rounded text header rows lose
 * their touch effects. While the screen is showing, its back bar item is taken away, and it is put
 * back when the screen leaves.
 */
using Foundation;
using Ralmevik.Core.Constants;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Services.Interfaces;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Core.ViewModels.Cells.Account;
using Ralmevik.Core.ViewModels.Commands;
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Responses;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Interfaces;
using Ralmevik.iOS.Tools.Extensions;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using UIKit;

namespace Ralmevik.iOS.Views.Account
{
    public class TransactionDetailsViewController : BaseListViewController<TransactionDetailsViewModel>
    {
        /// <summary>
        /// Holds the back bar item that ViewWillAppear removes until ViewWillDisappear restores it.
        /// It is null before the first appearance or when there was no item to save.
        /// </summary>
        private UIBarButtonItem? _backButton;

        public TransactionDetailsViewController()
        {
        }

        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                // Core's order detail rows are shown by the cells named after their view models;
                // the separator's view model is named otherwise, and the payment and shipping
                // details share the confirmation's detail cell.
                yield return new CellMapping<Ralmevik.Core.ViewModels.Cells.CustomHorizontalSeparatorViewModel>(nameof(Ralmevik.Core.ViewModels.Cells.CustomHorizontalSeparatorViewModel), UINib.FromName("CustomHorizontalSeparatorTableViewCell", NSBundle.MainBundle));
                // This two-type form pairs the view model with a cell class instead of a key and a
                // nib name.
                yield return new CellMapping<Ralmevik.Core.ViewModels.Cells.OrderConfirmationDetailCellViewModel, Ralmevik.iOS.Views.Cells.OrderConfirmationDetailTableViewCell>();
            }
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // Runs after the base setup and turns off touch effects only for rounded text header
            // rows.
            TableView.RemoveItemTouchEffects<Ralmevik.Core.ViewModels.Cells.RoundedTextHeaderCellViewModel>();
        }

        public override void ViewWillAppear(bool animated)
        {
            // Saves the current back item, which may be null, and clears it before the base's
            // appearance work runs, so that work sees no back item.
            _backButton = this.NavigationItem.BackBarButtonItem;
            this.NavigationItem.BackBarButtonItem = null;
            base.ViewWillAppear(animated);
        }

        public override void ViewWillDisappear(bool animated)
        {
            // Restores the saved item before the base's disappearance work, so the navigation item
            // is as it was before the screen appeared.
            this.NavigationItem.BackBarButtonItem = _backButton;
            base.ViewWillDisappear(animated);
        }
    }
}
