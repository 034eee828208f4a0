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

namespace Ralmevik.iOS.Views.Checkout
{
    /// <summary>
    /// Modal address dialog wrapped in a navigation controller.
    /// </summary>
    [MvxModalDialogPresentation(WrapInNavigationController = true)]
    [Register("ShippingAddressDialogViewController")]
    public class ShippingAddressDialogViewController : BaseListViewController<ShippingInfoAddUpdateDialogViewModel>
    {
        /// <summary>
        /// Set through AddressItems; it starts false.
        /// </summary>
        bool _addressItems = false;

        public bool AddressItems { set => _addressItems = value; }

        [Outlet]
        UITableView AddressTableView { get; set; }

        [Outlet]
        UIView MainView { get; set; }

        [Outlet]
        NSLayoutConstraint MainViewHeightConstraint { get; set; }

        /// <summary>
        /// Cell view model types must each have a mapping here, or rows of that type cannot be
        /// shown.
        /// </summary>
        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                // The rows the view model lists: its header, its entries, the apt link and the save button.
                yield return new ViewModelToCellMapping<Core.ViewModels.Cells.EntryCheckoutCellViewModel, Ralmevik.iOS.Views.Cells.EntryCheckoutTableViewCell>();

                yield return new ViewModelToCellMapping<Core.ViewModels.Cells.TextWithUnderlineCellViewModel, Ralmevik.iOS.Views.Cells.TextWithUnderlineTableViewCell>();

                yield return new ViewModelToCellMapping<Core.ViewModels.Cells.CenterButtonCellViewModel, Ralmevik.iOS.Views.Cells.CenterButtonTableViewCell>();

                yield return new ViewModelToCellMapping<Core.ViewModels.Cells.TitleHeaderWithCrossViewModel, Ralmevik.iOS.Views.Cells.TitleHeaderWithCrossTableViewCell>();
            }
        }

        public override UITableView TableView { get { return AddressTableView; } }

        protected override void ApplyBindings()
        {
            // The rows come from the base list bindings; the view model closes the dialog itself
            // through the navigation service.
            base.ApplyBindings();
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
