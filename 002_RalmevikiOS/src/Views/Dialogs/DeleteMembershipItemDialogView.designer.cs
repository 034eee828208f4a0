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
    [Register ("DeleteMembershipItemDialogView")]
    partial class DeleteMembershipItemDialogView
    {
        [Outlet]
        UIKit.UIButton CloseButton { get; set; }


        [Outlet]
        UIKit.UILabel MessageLabel { get; set; }

        [Outlet]
        Ralmevik.iOS.CustomControls.RoundedCornerButton NoButton { get; set; }


        [Outlet]
        Ralmevik.iOS.CustomControls.RoundedCornerButton YesButton { get; set; }

        void ReleaseDesignerOutlets ()
        {
            if (CloseButton != null) {
                CloseButton.Dispose ();
                CloseButton = null;
            }

            if (MessageLabel != null) {
                MessageLabel.Dispose ();
                MessageLabel = null;
            }

            if (NoButton != null) {
                NoButton.Dispose ();
                NoButton = null;
            }

            if (YesButton != null) {
                YesButton.Dispose ();
                YesButton = null;
            }
        }
    }
}
