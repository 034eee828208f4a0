// WARNING
//
// This file has been generated automatically by Xamarin Studio to store outlets and
// actions made in the UI designer. If it is removed, they will be lost.
// Manual changes to this file may not be handled correctly.
//
using Foundation;
using System.CodeDom.Compiler;

namespace Ralmevik.iOS.Views.Dialogs
{
    [Register ("ZipCodeDialogView")]
    partial class ZipCodeDialogView
    {
        [Outlet]
        UIKit.UIButton CloseButton { get; set; }


        [Outlet]
        Ralmevik.iOS.CustomControls.RoundedCornerButton DismissButton { get; set; }


        [Outlet]
        UIKit.UILabel ErrorLabel { get; set; }

        [Outlet]
        Ralmevik.iOS.CustomControls.RoundedCornerButton UpdateButton { get; set; }


        [Outlet]
        UIKit.UITextField ZipCodeTextField { get; set; }


        [Outlet]
        UIKit.UIView ZipCodeView { get; set; }

        void ReleaseDesignerOutlets ()
        {
            if (CloseButton != null) {
                CloseButton.Dispose ();
                CloseButton = null;
            }

            if (DismissButton != null) {
                DismissButton.Dispose ();
                DismissButton = null;
            }

            if (ErrorLabel != null) {
                ErrorLabel.Dispose ();
                ErrorLabel = null;
            }

            if (UpdateButton != null) {
                UpdateButton.Dispose ();
                UpdateButton = null;
            }

            if (ZipCodeTextField != null) {
                ZipCodeTextField.Dispose ();
                ZipCodeTextField = null;
            }

            if (ZipCodeView != null) {
                ZipCodeView.Dispose ();
                ZipCodeView = null;
            }
        }
    }
}
