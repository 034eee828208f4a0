// WARNING
//
// This file has been generated automatically by Visual Studio from the outlets and
// actions declared in your storyboard file.
// Manual changes to this file will not be maintained.
//
using Foundation;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register ("PageBannerTableViewCell")]
    partial class PageBannerTableViewCell
    {
        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UIImageView IconImageView { get; set; }


        [GeneratedCode ("iOS Designer", "1.0")]
        private void ReleaseDesignerOutlets ()
        {
        }
    }
}
