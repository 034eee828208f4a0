/*
 * Registered plain UIKit cell, not a BaseTableViewCell, with no outlets, bindings or setup.
 */
using Foundation;
using UIKit;
namespace Ralmevik.iOS.Views.Cells;

[Register(nameof(CheckoutHorizontalSeparatorTableViewCell))]
public class CheckoutHorizontalSeparatorTableViewCell : UITableViewCell
{
    void ReleaseDesignerOutlets()
    {
    }
}
