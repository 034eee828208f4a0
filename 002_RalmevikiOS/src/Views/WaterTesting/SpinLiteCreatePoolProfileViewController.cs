/*
 * Full-screen modal form, wrapped in a navigation controller, for creating a pool profile during a
 * water test. Rows come from the cell mappings. A clear-data button placed as the right bar item
 * runs the cancel path, and the create action starts disabled. Cancelling clears the view model's
 * profile, then the customer, then closes the screen.
 */
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.iOS.Views.Cells;
using Ralmevik.iOS.Extensions;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using MvvmCross.Commands;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using System;
using System.Collections.Generic;
using UIKit;

namespace Ralmevik.iOS.Views.WaterTesting
{
    [MvvmCross.Platforms.Ios.Presenters.Attributes.MvxModalPresentation(ModalPresentationStyle = UIModalPresentationStyle.FullScreen, WrapInNavigationController = true)]
    public partial class SpinLiteCreatePoolProfileViewController : BaseListViewController<SpinLiteCreatePoolProfileViewModel>
    {
        /// <summary>
        /// Pairs row view model types with cells. Several pairs repeat, and each repeat names the
        /// same cell class as the first.
        /// </summary>
        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                yield return new CellMapping<EditFormHeaderCellViewModel, EditFormHeaderTableViewCell>();
                yield return new CellMapping<MessageCellViewModel, MessageTableViewCell>();
                yield return new CellMapping<PoolTypeSelectionCellViewModel, PoolTypeSelectionTableViewCell>();
                yield return new CellMapping<EditFormHeaderCellViewModel, EditFormHeaderTableViewCell>();
                yield return new CellMapping<DropDownCellViewModel, DropDownTableViewCell>();
                yield return new CellMapping<EditFormHeaderCellViewModel, EditFormHeaderTableViewCell>();
                yield return new CellMapping<DropDownCellViewModel, DropDownTableViewCell>();
                yield return new CellMapping<EditFormHeaderCellViewModel, EditFormHeaderTableViewCell>();
                yield return new CellMapping<ToggleCellViewModel, ToggleTableViewCell>();
                yield return new CellMapping<EditFormHeaderCellViewModel, EditFormHeaderTableViewCell>();
                yield return new CellMapping<DropDownCellViewModel, DropDownTableViewCell>();
                yield return new CellMapping<EditFormHeaderCellViewModel, EditFormHeaderTableViewCell>();
                yield return new CellMapping<MessageCellViewModel, MessageTableViewCell>();
                yield return new CellMapping<EntryNavigationCellViewModel, EntryNavigationTableViewCell>();
                yield return new CellMapping<EntryCellViewModel, EntryTableViewCell>();
                yield return new CellMapping<ToggleCellViewModel, ToggleTableViewCell>();
                yield return new CellMapping<EditFormHeaderCellViewModel, EditFormHeaderTableViewCell>();
                yield return new CellMapping<ButtonCellViewModel, ButtonTableViewCell>();
            }
        }

        public SpinLiteCreatePoolProfileViewController()
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            // The tap handler is attached before the button is wrapped in the bar item, so it is
            // live as soon as the item appears.
            clearDataButton.TouchUpInside += CancelButton_TouchUpInside;
            // Applies the view model's cancel text through the bar button extension.
            this.SetTextForBarButtonItem(ViewModel.CancelButtonText);
            NavigationItem.RightBarButtonItem = new UIBarButtonItem(clearDataButton);
            // Adds 48 points of scroll room below the last row.
            this.TableView.ContentInset = new UIEdgeInsets(0, 0, 48, 0);
            // Creating the profile stays disabled until the view model turns it back on.
            ViewModel.CreatePoolProfileEnabled = false;
        }

        /// <summary>
        /// Order matters here: the profile and customer data are cleared before CloseCommand
        /// dismisses the screen.
        /// </summary>
        private void CancelButton_TouchUpInside(object sender, EventArgs e)
        {
            ViewModel.ClearPoolProfile();
            ClearCustomer();
            ViewModel.CloseCommand.Execute();
        }
    }
}
