/*
 * Declares a table cell registered under its Objective-C name with one label outlet, which it
 * binds to nothing, and a method that disposes and clears that outlet.
 */
using Foundation;
using UIKit;
using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views.Cells;

[Register("PlainTextErrorTableViewCell")]
public class PlainTextErrorTableViewCell : BaseTableViewCell
{
    static PlainTextErrorTableViewCell()
    {
    }

    protected override void ApplyBindings()
    {
    }

    [Outlet]
    UILabel CustomTextLabel { get; set; }

    void ReleaseDesignerOutlets()
    {
        if (CustomTextLabel != null)
        {
            CustomTextLabel.Dispose();
            CustomTextLabel = null;
        }
    }
}
