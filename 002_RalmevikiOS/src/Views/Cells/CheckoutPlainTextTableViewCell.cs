using Ralmevik.iOS.View.Base;
using Foundation;
using UIKit;

namespace Ralmevik.iOS.Views.Cells;

/// <summary>
/// Checkout row showing a single title label, with no bindings.
/// </summary>
[Register(nameof(CheckoutPlainTextTableViewCell))]
public class CheckoutPlainTextTableViewCell : BaseTableViewCell
{
    protected override void ApplyBindings()
    {
    }

    [Outlet]
    UILabel Title { get; set; }

    void ReleaseDesignerOutlets()
    {
        if (Title != null)
        {
            Title.Dispose();
            Title = null;
        }
    }
}
