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
    [Register ("PartsSchematicDialogViewController")]
    partial class PartsSchematicDialogViewController
    {
        [Outlet]
        UIKit.UIButton CloseDialogButton { get; set; }

        [Outlet]
        UIKit.UIView ContainerView { get; set; }

        [Outlet]
        Ralmevik.iOS.CustomControls.RoundedCornerButton DismissButton { get; set; }

        [Outlet]
        UIKit.UIView MainView { get; set; }

        [Outlet]
        Ralmevik.iOS.CustomControls.MvxLazyImageLoadingView ProductImage { get; set; }

        [Outlet]
        UIKit.UIScrollView ScrollView { get; set; }

        void ReleaseDesignerOutlets ()
        {
            if (CloseDialogButton != null) {
                CloseDialogButton.Dispose ();
                CloseDialogButton = null;
            }

            if (ContainerView != null) {
                ContainerView.Dispose ();
                ContainerView = null;
            }

            if (DismissButton != null) {
                DismissButton.Dispose ();
                DismissButton = null;
            }

            if (MainView != null) {
                MainView.Dispose ();
                MainView = null;
            }

            if (ProductImage != null) {
                ProductImage.Dispose ();
                ProductImage = null;
            }

            if (ScrollView != null) {
                ScrollView.Dispose ();
                ScrollView = null;
            }
        }
    }
}
