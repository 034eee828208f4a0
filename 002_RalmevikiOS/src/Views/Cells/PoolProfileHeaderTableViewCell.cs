/*
 * Declares a header cell with a title label, a default-pool label and an image view. ApplyBindings
 * is overridden with an empty body, so none of these outlets are bound in this class.
 */
using Foundation;
using UIKit;

using Ralmevik.iOS.View.Base;

namespace Ralmevik.iOS.Views.Cells;

[Register("PoolProfileHeaderTableViewCell")]
public class PoolProfileHeaderTableViewCell : BaseTableViewCell
{
    static PoolProfileHeaderTableViewCell()
    {
    }

    protected override void ApplyBindings()
    {
        
    }

    [Outlet]
    UILabel DefaultPoolLabel { get; set; }

    [Outlet]
    UIImageView HeaderImageView { get; set; }

    [Outlet]
    UILabel HeaderTitleLabel { get; set; }

    /// <summary>
    /// Disposes each non-null outlet and then nulls it, so later access finds no released object.
    /// </summary>
    void ReleaseDesignerOutlets()
    {
        if (DefaultPoolLabel != null)
        {
            DefaultPoolLabel.Dispose();
            DefaultPoolLabel = null;
        }

        if (HeaderImageView != null)
        {
            HeaderImageView.Dispose();
            HeaderImageView = null;
        }

        if (HeaderTitleLabel != null)
        {
            HeaderTitleLabel.Dispose();
            HeaderTitleLabel = null;
        }
    }
}
