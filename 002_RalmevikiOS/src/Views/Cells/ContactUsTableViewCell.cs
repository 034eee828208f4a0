using Ralmevik.iOS.View.Base;
using Foundation;
using UIKit;

namespace Ralmevik.iOS.Views.Cells;

/// <summary>
/// Contact entry row with an icon, a title and the contact text; no bindings are applied.
/// </summary>
[Register(nameof(ContactUsTableViewCell))]
public class ContactUsTableViewCell : BaseTableViewCell
{
    protected override void ApplyBindings()
    {
    }

    [Outlet]
    UILabel Contact { get; set; }

    [Outlet]
    UIImageView Image { get; set; }

    [Outlet]
    UILabel Title { get; set; }

    void ReleaseDesignerOutlets()
    {
        if (Contact != null)
        {
            Contact.Dispose();
            Contact = null;
        }

        if (Image != null)
        {
            Image.Dispose();
            Image = null;
        }

        if (Title != null)
        {
            Title.Dispose();
            Title = null;
        }
    }
}
