/*
 * Checkout error row with one label and no bindings. Setup sets the label's font in code instead
 * of leaving it to the layout.
 */
using Ralmevik.iOS.View.Base;
using Foundation;
using UIKit;

namespace Ralmevik.iOS.Views.Cells;

[Register(nameof(CheckoutErrorItalicTextTableViewCell))]
public class CheckoutErrorItalicTextTableViewCell : BaseTableViewCell
{
    protected override void Setup()
    {
        base.Setup();

        // Runs after base.Setup, so this 15-point regular font replaces any font the base sets.
        TextLabel.Font = FontHelper.SystemRegularFontWithSize(15);
    }

    protected override void ApplyBindings()
    {
    }

    [Outlet]
    UILabel TextLabel { get; set; }

    void ReleaseDesignerOutlets()
    {
        if (TextLabel != null)
        {
            TextLabel.Dispose();
            TextLabel = null;
        }
    }
}
