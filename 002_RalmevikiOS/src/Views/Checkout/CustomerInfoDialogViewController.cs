/*
 * Shows a customer information form as a modal dialog. Its table, ProfileTableView, uses three
 * cell mappings, each pairing a row view model type with a cell class: entry fields, an
 * update/dismiss button row and a title header with a close cross. ApplyBindings ties the loader's
 * visibility to the view model's IsLoaded, and ViewWillAppear resizes the container each time the
 * dialog appears.
 */
using System.Collections.Generic;
using CoreGraphics;
using Foundation;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Presenters.PresentationAttributes;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.View.Cells;
using Ralmevik.iOS.ViewModels;

using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Plugin.Visibility;
using UIKit;

namespace Ralmevik.iOS.Views.Checkout
{
    [MvxModalDialogPresentation]
    [Register("CustomerInfoDialogViewController")]
    public class CustomerInfoDialogViewController : BaseListViewController<CustomerInfoDialogViewModel>
    {
        int _entryItems;

        public int EntryItems
        {
            set
            {
                _entryItems = value;
            }
        }

        /// <summary>
        /// Gives the base list controller ProfileTableView as its table.
        /// </summary>
        public override UITableView TableView => ProfileTableView;

        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {

                // Only header, form and button cells can be shown in this dialog.
                return new List<ICellMapping>
                {
                    this.CustomemrInfoFormCell,
                    this.ButtonCell,                    
                    new CellMapping<Core.ViewModels.Cells.TitleHeaderWithCrossViewModel, Ralmevik.iOS.Views.Cells.TitleHeaderWithCrossTableViewCell>(),
                };
            }
        }

        // The rows the view model lists: its entries and its update/dismiss buttons.
        ICellMapping CustomemrInfoFormCell => new CellMapping<Core.ViewModels.Cells.EntryCheckoutCellViewModel, Ralmevik.iOS.Views.Cells.EntryCheckoutTableViewCell>();

        ICellMapping ButtonCell => new CellMapping<Core.ViewModels.Cells.UpdateDismissCellViewModel, Ralmevik.iOS.Views.Cells.UpdateDismissTableViewCell>();

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            var set = this.CreateBindingSet<CustomerInfoDialogViewController,
                 CustomerInfoDialogViewModel>();
            
            // The loader is hidden once IsLoaded is true and shown while it is false.
            set.Bind(Loader).For(view => view.BindHidden()).To(viewModel => viewModel.IsLoaded);

            set.Apply();
        }

        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);
            
            // The container takes 71 percent of the view height, recomputed on each appearance; a
            // view 800 points tall gives 568.
            ContainerHeightConstraint.Constant = View.Frame.Height * 0.71f;
        }

        [Outlet]
        UIView Container { get; set; }

        [Outlet]
        NSLayoutConstraint ContainerHeightConstraint { get; set; }

        [Outlet]
        UITableView ProfileTableView { get; set; }

        [Outlet]
        UIActivityIndicatorView Loader { get; set; }
    }
}
