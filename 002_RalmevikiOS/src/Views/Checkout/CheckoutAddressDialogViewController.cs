/*
 * Presents the checkout address list as a modal dialog rather than a full screen, using the same
 * CheckoutAddressListViewModel as the checkout address list page. The table, dismiss and update
 * buttons and container view come from the designer as outlets. The base list controller fills
 * AddressTableView through the TableView override, and ReleaseDesignerOutlets disposes the
 * outlets.
 */
using Foundation;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Forms;
using Ralmevik.iOS.Presenters.PresentationAttributes;
using Ralmevik.iOS.Tools;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Base;
using MvvmCross.Binding.BindingContext;
using UIKit;

namespace Ralmevik.iOS.Views.Checkout
{
    /// <summary>
    /// Project-specific presentation attribute that has the presenter show this controller as a
    /// dialog.
    /// </summary>
    [MvxModalDialogPresentation]
    [Foundation.Register("CheckoutAddressDialogViewController")]
    public class CheckoutAddressDialogViewController : BaseListViewController<CheckoutAddressListViewModel>
    {
        [Outlet]
        UITableView AddressTableView { get; set; }

        [Outlet]
        RoundedCornerButton DismissButton { get; set; }

        [Outlet]
        UIView MainView { get; set; }

        [Outlet]
        RoundedCornerButton UpdateButton { get; set; }

        /// <summary>
        /// Gives the base list controller the dialog's own table, so address rows are bound into
        /// AddressTableView.
        /// </summary>
        public override UITableView TableView => AddressTableView;

        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);
        }
        /// <summary>
        /// Disposes and nulls each outlet in turn. The null checks make a second call a no-op.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (AddressTableView != null)
            {
                AddressTableView.Dispose();
                AddressTableView = null;
            }

            if (DismissButton != null)
            {
                DismissButton.Dispose();
                DismissButton = null;
            }

            if (MainView != null)
            {
                MainView.Dispose();
                MainView = null;
            }

            if (UpdateButton != null)
            {
                UpdateButton.Dispose();
                UpdateButton = null;
            }
        }
    }
}
