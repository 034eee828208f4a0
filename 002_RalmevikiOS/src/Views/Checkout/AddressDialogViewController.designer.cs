// WARNING
//
// This file has been generated automatically by Xamarin Studio to store outlets and
// actions made in the UI designer. If it is removed, they will be lost.
// Manual changes to this file may not be handled correctly.
//
using Foundation;
using System.CodeDom.Compiler;

namespace Ralmevik.iOS.Views.Checkout
{
    [Register ("AddressDialogViewController")]
    partial class AddressDialogViewController
    {
        [Outlet]
        UIKit.UITableView AddressTableView { get; set; }

        [Outlet]
        UIKit.UIButton CloseDialogButton { get; set; }

        [Outlet]
        Ralmevik.iOS.CustomControls.RoundedCornerButton DismissButton { get; set; }

        [Outlet]
        UIKit.UIView MainView { get; set; }

        [Outlet]
        UIKit.NSLayoutConstraint MainViewHeightConstraint { get; set; }

        [Outlet]
        UIKit.UILabel Title { get; set; }

        [Outlet]
        Ralmevik.iOS.CustomControls.RoundedCornerButton UpdateButton { get; set; }

        void ReleaseDesignerOutlets ()
        {
            if (AddressTableView != null) {
                AddressTableView.Dispose ();
                AddressTableView = null;
            }

            if (CloseDialogButton != null) {
                CloseDialogButton.Dispose ();
                CloseDialogButton = null;
            }

            if (DismissButton != null) {
                DismissButton.Dispose ();
                DismissButton = null;
            }

            if (MainView != null) {
                MainView.Dispose ();
                MainView = null;
            }

            if (MainViewHeightConstraint != null) {
                MainViewHeightConstraint.Dispose ();
                MainViewHeightConstraint = null;
            }

            if (Title != null) {
                Title.Dispose ();
                Title = null;
            }

            if (UpdateButton != null) {
                UpdateButton.Dispose ();
                UpdateButton = null;
            }
        }
    }
}
