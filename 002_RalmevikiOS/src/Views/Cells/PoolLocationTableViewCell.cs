/*
 * Declares a cell with a header label, an address title, two address-line labels and a border
 * view. Setup and ApplyBindings are empty overrides that do not call the base versions, so this
 * class binds no view-model data to these labels.
 */
using Foundation;
using UIKit;

using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views.Cells;

[Register("PoolLocationTableViewCell")]
public class PoolLocationTableViewCell : BaseTableViewCell
{
    static PoolLocationTableViewCell()
    {
    }

    protected override void Setup()
    {

    }
    protected override void ApplyBindings()
    {
    }

    [Outlet]
    UILabel AddressLine1Label { get; set; }

    [Outlet]
    UILabel AddressLine2Label { get; set; }

    [Outlet]
    UILabel AddressTitleLabel { get; set; }

    [Outlet]
    UIView BorderView { get; set; }

    [Outlet]
    UILabel HeaderTextLabel { get; set; }

    /// <summary>
    /// Disposes and nulls each of the five outlets that is still set. Outlets that are already null
    /// are skipped, so the method still works after a partial release.
    /// </summary>
    void ReleaseDesignerOutlets()
    {
        if (AddressLine1Label != null)
        {
            AddressLine1Label.Dispose();
            AddressLine1Label = null;
        }

        if (AddressLine2Label != null)
        {
            AddressLine2Label.Dispose();
            AddressLine2Label = null;
        }

        if (AddressTitleLabel != null)
        {
            AddressTitleLabel.Dispose();
            AddressTitleLabel = null;
        }

        if (BorderView != null)
        {
            BorderView.Dispose();
            BorderView = null;
        }

        if (HeaderTextLabel != null)
        {
            HeaderTextLabel.Dispose();
            HeaderTextLabel = null;
        }
    }

}
