/*
 * Declares a cell whose only outlet is an edit button. ApplyBindings is empty, so this class wires
 * no command to the button, and the outlet can be disposed and cleared.
 */
using Foundation;
using UIKit;

using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views.Cells;

[Register("PoolProfileEditLinkViewCell")]
public class PoolProfileEditLinkViewCell : BaseTableViewCell
{
    static PoolProfileEditLinkViewCell()
    {
    }

    protected override void ApplyBindings()
    {
    }

    [Outlet]
    UIButton EditPoolButton { get; set; }

    void ReleaseDesignerOutlets()
    {
        if (EditPoolButton != null)
        {
            EditPoolButton.Dispose();
            EditPoolButton = null;
        }
    }
    
}
