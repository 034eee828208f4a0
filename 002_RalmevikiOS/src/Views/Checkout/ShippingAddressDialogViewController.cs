/*
 * Modal dialog, wrapped in a navigation controller, for adding or updating a shipping address. It
 * hands its storyboard table to the base list through the TableView override, so the base fills
 * AddressTableView with rows for the mapped view models. The dialog closes on a CloseDialogEvent.
 * It grows or shrinks its card by the height change that each CheckboxStateChangedMessage reports.
 * The section header reads the AddressItems flag each time it is drawn.
 */
using System;
using System.Collections.Generic;

using UIKit;

using Foundation;

using MvvmCross.Binding.BindingContext;

using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.Views.Cells.Checkout;
using Ralmevik.iOS.Presenters.PresentationAttributes;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.iOS.Events.OperationResults;
using Ralmevik.iOS.Events.Requests;
using Ralmevik.Core.Events.Messages.Checkout;
using Ralmevik.iOS.View.Base;
using GenericTwoLabelViewModel = Ralmevik.Core.ViewModels.Cells.TextWithUnderlineCellViewModel;
using GenericTwoLabelViewCell = Ralmevik.iOS.Views.Cells.TextWithUnderlineTableViewCell;
using EditTextCellViewModel = Ralmevik.Core.ViewModels.Cells.EntryCheckoutCellViewModel;
using EditTextCell = Ralmevik.iOS.Views.Cells.EntryCheckoutTableViewCell;
using SingleLineEntryCellViewModel = Ralmevik.Core.ViewModels.Cells.EntryCellViewModel;
using SingleLineEntryTableViewCell = Ralmevik.iOS.Views.Cells.EntryTableViewCell;
using DoubleLineEntryCellViewModel = Ralmevik.Core.ViewModels.Cells.EntryCheckoutCellViewModel;
using DoubleLineEntryTableViewCell = Ralmevik.iOS.Views.Cells.EntryCheckoutTableViewCell;
using CheckBoxCellViewModel = Ralmevik.iOS.WaterTesting.CheckBoxViewModel;
using CheckBoxTableViewCell = Ralmevik.iOS.WaterTesting.CheckBoxCell;

namespace Ralmevik.iOS.Views.Checkout
{
    [MvxModalDialogPresentation(WrapInNavigationController = true)]
    [Register("ShippingAddressDialogViewController")]
    public partial class ShippingAddressDialogViewController : BaseListViewController<ShippingInfoAddUpdateDialogViewModel>
    {
        /// <summary>
        /// Starts false; only the setter below changes it, and only the section header mapping
        /// reads it.
        /// </summary>
        bool _addressItems = false;

        public bool AddressItems { set => _addressItems = value; }

        [Outlet]
        UITableView AddressTableView { get; set; }

        [Outlet]
        UIView MainView { get; set; }

        [Outlet]
        NSLayoutConstraint MainViewHeightConstraint { get; set; }

        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                // The lambda reads _addressItems when a header is rendered, not when the mapping
                // is built, so a later AddressItems value reaches headers drawn afterwards. The
                // header view model needs at least one item, because Items[0] is read.
                yield return new ViewModelToSectionHeaderMapping<SideMenuHeaderViewModel, SideMenuSectionHeaderCell>(
                        input: (viewModel, cell) => cell.UpdateDisplay(viewModel.Items[0].DisplayText, _addressItems));

                // The rows the view model lists: its header, its entries, the apt link and the save button.
                yield return new ViewModelToCellMapping<Core.ViewModels.Cells.EntryCheckoutCellViewModel, Ralmevik.iOS.Views.Cells.EntryCheckoutTableViewCell>();

                // Through the aliases, EntryCheckoutCellViewModel with EntryCheckoutTableViewCell
                // appears three times in this list: directly above, as EditTextCell and as
                // DoubleLineEntryTableViewCell.
                yield return new ViewModelToCellMapping<GenericTwoLabelViewModel, GenericTwoLabelViewCell>();

                yield return new ViewModelToCellMapping<EditTextCellViewModel, EditTextCell>();

                yield return new ViewModelToCellMapping<SingleLineEntryCellViewModel, SingleLineEntryTableViewCell>();

                yield return new ViewModelToCellMapping<DoubleLineEntryCellViewModel, DoubleLineEntryTableViewCell>();

                yield return new ViewModelToCellMapping<CheckBoxCellViewModel, CheckBoxTableViewCell>();

                // The dialog's save button.
                yield return new ViewModelToCellMapping<Core.ViewModels.Cells.CenterButtonCellViewModel, Ralmevik.iOS.Views.Cells.CenterButtonTableViewCell>();

                yield return new ViewModelToCellMapping<Core.ViewModels.Cells.TitleHeaderWithCrossViewModel, Ralmevik.iOS.Views.Cells.TitleHeaderWithCrossTableViewCell>();
            }
        }

        /// <summary>
        /// Returning the outlet makes the base list work on the storyboard table.
        /// </summary>
        public override UITableView TableView { get { return AddressTableView; } }

        protected override void ApplyBindings()
        {
            // The rows come from the base list bindings.
            base.ApplyBindings();

            Subscriber.Subscribe<CloseDialogEvent>(vm => DismissViewControllerAsync(true));

            Subscriber.Subscribe<CheckboxStateChangedMessage>(message =>
            {
                // The changes add up: with the constant at 400, a difference of 60 makes it 460,
                // and a later difference of -60 brings it back to 400.
                MainViewHeightConstraint.Constant += message.CellHeightDiffernce;
            });
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();


            Style();
        }

        void Style()
        {
            MainView.Layer.CornerRadius = 19;
        }

        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);
        }

        public override void DidReceiveMemoryWarning()
        {
            base.DidReceiveMemoryWarning();
        }

        /// <summary>
        /// Disposes each designer outlet that is set, including the height constraint, and clears
        /// the property.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (AddressTableView != null)
            {
                AddressTableView.Dispose();
                AddressTableView = null;
            }

            if (MainView != null)
            {
                MainView.Dispose();
                MainView = null;
            }

            if (MainViewHeightConstraint != null)
            {
                MainViewHeightConstraint.Dispose();
                MainViewHeightConstraint = null;
            }
        }
    }
}
