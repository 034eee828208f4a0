/*
 * Shipping step of checkout, presented modally in its own navigation controller. It lends its
 * storyboard table to the base list through the TableView override. It also maps the four row
 * types the view model builds to their cells. The lifecycle overrides only pass through to the
 * base.
 */
using System.Collections.Generic;

using UIKit;

using Foundation;

using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Presenters.Attributes;

using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.Views.Cells.Checkout;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Events.OperationResults;
using Ralmevik.PersistedData.FENRETIAModels;
using Ralmevik.iOS.Events.Requests;
using Ralmevik.iOS.Events.Args.Account;
using Ralmevik.Events.Messages.Checkout;

namespace Ralmevik.iOS.Views.Checkout
{
    /// <summary>
    /// Modal shipping screen in a navigation controller that lists the address, the form's entries
    /// and its links.
    /// </summary>
    [Register("ShippingViewController")]
    [MvxModalPresentationAttribute(WrapInNavigationController = true)]
    public class ShippingViewController : BaseListViewController<ShippingViewModel>
    {
        /// <summary>
        /// Storyboard table; it must be connected before the base list reads TableView.
        /// </summary>
        [Outlet]
        UITableView ShippingTableView { get; set; }

        public override IEnumerable<ICellMapping> ViewModelMappings
        {
            get
            {
                // The rows the view model builds: the shipping address, the form's entries, its
                // links and the billing-address box.
                yield return new ViewModelToCellMapping<Core.ViewModels.Cells.OrderShippingInfoCellViewModel, Ralmevik.iOS.Views.Cells.OrderShippingInfoTableViewCell>();

                yield return new ViewModelToCellMapping<Core.ViewModels.Cells.EntryCheckoutCellViewModel, Ralmevik.iOS.Views.Cells.EntryCheckoutTableViewCell>();

                yield return new ViewModelToCellMapping<Core.ViewModels.Cells.TextWithUnderlineCellViewModel, Ralmevik.iOS.Views.Cells.TextWithUnderlineTableViewCell>();

                yield return new ViewModelToCellMapping<Core.ViewModels.Cells.RoundedBottomCheckboxCellViewModel, Ralmevik.iOS.Views.Cells.RoundedBottomCheckboxTableViewCell>();
            }
        }

        /// <summary>
        /// Returning the outlet makes the base list bind and fill the storyboard table.
        /// </summary>
        public override UITableView TableView { get { return ShippingTableView; } }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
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
        /// Disposes the table outlet if it is set and clears it, so a second call does nothing.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (ShippingTableView != null)
            {
                ShippingTableView.Dispose();
                ShippingTableView = null;
            }
        }
    }
}
