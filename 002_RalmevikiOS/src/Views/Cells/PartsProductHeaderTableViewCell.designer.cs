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
    [Register ("PartsProductHeaderTableViewCell")]
    partial class PartsProductHeaderTableViewCell
    {
        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UIView ImageContainer { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel Name { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        Ralmevik.iOS.CustomControls.MvxLazyImageLoadingView ProductImage { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel Sku { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        Ralmevik.iOS.CustomControls.RoundedCornerButton ViewLargeButton { get; set; }


        [GeneratedCode ("iOS Designer", "1.0")]
        private void ReleaseDesignerOutlets ()
        {
        }
    }
}
