/*
 * Store pickup title row with an address label and a title label from the interface file. It binds
 * nothing, so both texts are left to the layout.
 */
using Ralmevik.iOS.View.Base;
using Foundation;
using UIKit;

namespace Ralmevik.iOS.Views.Cells;

[Register(nameof(CheckoutStorePickupTitleTableViewCell))]
public class CheckoutStorePickupTitleTableViewCell : BaseTableViewCell
{
    protected override void ApplyBindings()
    {
    }

    [Outlet]
    UILabel AddressLabel { get; set; }

    [Outlet]
    UILabel TitleLabel { get; set; }

    /// <summary>
    /// Disposes both labels and sets them to null.
    /// </summary>
    void ReleaseDesignerOutlets()
    {
        if (AddressLabel != null)
        {
            AddressLabel.Dispose();
            AddressLabel = null;
        }

        if (TitleLabel != null)
        {
            TitleLabel.Dispose();
            TitleLabel = null;
        }
    }
}
