using Ralmevik.iOS.View.Base;
using Foundation;
using UIKit;

namespace Ralmevik.iOS.Views.Cells;

/// <summary>
/// Rewards row in checkout; no bindings are applied, so the labels and info button show only what
/// the layout or the owner sets.
/// </summary>
[Register(nameof(CheckoutAvailableRewardsTableViewCell))]
public class CheckoutAvailableRewardsTableViewCell : BaseTableViewCell
{
    protected override void ApplyBindings()
    {
    }

    [Outlet]
    UILabel Available { get; set; }

    [Outlet]
    UIButton Info { get; set; }

    [Outlet]
    UILabel Title { get; set; }

    /// <summary>
    /// Each outlet is checked for null first because an outlet may never have been connected.
    /// </summary>
    void ReleaseDesignerOutlets()
    {
        if (Available != null)
        {
            Available.Dispose();
            Available = null;
        }

        if (Info != null)
        {
            Info.Dispose();
            Info = null;
        }

        if (Title != null)
        {
            Title.Dispose();
            Title = null;
        }
    }
}
