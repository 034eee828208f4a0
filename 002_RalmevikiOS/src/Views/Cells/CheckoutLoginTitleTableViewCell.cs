using Ralmevik.iOS.View.Base;
using Foundation;
using UIKit;

namespace Ralmevik.iOS.Views.Cells;

/// <summary>
/// Sign-in title row in checkout, with only a title label and no bindings.
/// </summary>
[Register(nameof(CheckoutLoginTitleTableViewCell))]
public class CheckoutLoginTitleTableViewCell : BaseTableViewCell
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
