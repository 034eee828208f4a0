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
    [Register ("OrderSummaryTermsAndConditionsTableViewCell")]
    partial class OrderSummaryTermsAndConditionsTableViewCell
    {
        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UITextView DescriptionTextView { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UIView Root { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UITextView SubscriptionDescriptionTextView { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel TitleLabel { get; set; }

        [GeneratedCode ("iOS Designer", "1.0")]
        private void ReleaseDesignerOutlets ()
        {
        }
    }
}
