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
    [Register ("RewardDialogView")]
    partial class RewardDialogView
    {
        [Outlet]
        UIKit.UIButton CloseDialogButton { get; set; }

        [Outlet]
        UIKit.UIView MainView { get; set; }

        [Outlet]
        Ralmevik.iOS.CustomControls.RoundedCornerButton UpdateButton { get; set; }

        [Outlet]
        UIKit.UILabel DescriptionLabel { get; set; }

        void ReleaseDesignerOutlets ()
        {
            if (CloseDialogButton != null) {
                CloseDialogButton.Dispose ();
                CloseDialogButton = null;
            }

            if (MainView != null) {
                MainView.Dispose ();
                MainView = null;
            }

            if (UpdateButton != null) {
                UpdateButton.Dispose ();
                UpdateButton = null;
            }

            if (DescriptionLabel != null) {
                DescriptionLabel.Dispose ();
                DescriptionLabel = null;
            }
        }
    }
}
