using Foundation;
using System.CodeDom.Compiler;

namespace Ralmevik.iOS.Views.Cells {
    [Register ("SubscriptionLoginHeaderTableViewCell")]
    partial class SubscriptionLoginHeaderTableViewCell {
        [Outlet]
        UIKit.UILabel InfoLabel { get; set; }

        void ReleaseDesignerOutlets ()
        {
        }
    }
}
