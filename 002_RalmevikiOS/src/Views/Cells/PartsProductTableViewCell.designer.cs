// WARNING
//
// This file has been generated automatically by Visual Studio from the outlets and
// actions declared in your storyboard file.
// Manual changes to this file will not be maintained.
//
using Foundation;
using System.CodeDom.Compiler;

namespace Ralmevik.iOS.Views.Cells
{
    [Register ("PartsProductTableViewCell")]
    partial class PartsProductTableViewCell
    {
        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UIView ButtonView { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UIView ImageContainerView { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel ItemPriceLabel { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UIStackView MainStackView { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UIView MainView { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel PartsNumber { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        Ralmevik.iOS.CustomControls.MvxLazyImageLoadingView ProductImage { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel ProductPartsName { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel ProductPriceLabel { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        Ralmevik.iOS.CustomControls.RoundedCornerButton ShopNowButton { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UIStackView StackView { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UIView TopView { get; set; }

        [GeneratedCode ("iOS Designer", "1.0")]
        private void ReleaseDesignerOutlets ()
        {
        }
    }
}
