/*
 * Checkout error row holding a single label from the interface file, with no bindings applied.
 */
using Ralmevik.iOS.View.Base;
using Foundation;
using UIKit;

namespace Ralmevik.iOS.Views.Cells;

[Register(nameof(CheckoutErrorTableViewCell))]
public class CheckoutErrorTableViewCell : BaseTableViewCell
{
    protected override void ApplyBindings()
    {
    }

    [Outlet]
    UILabel TextLabel { get; set; }

    /// <summary>
    /// Disposes the label and clears it, once.
    /// </summary>
    void ReleaseDesignerOutlets()
    {
        if (TextLabel != null)
        {
            TextLabel.Dispose();
            TextLabel = null;
        }
    }
}
