/*
 * Declares a cell that holds a single DynamicHeightTableView outlet, with empty Setup and
 * ApplyBindings overrides that don't call their base versions, and a method that disposes and
 * clears the outlet.
 */
using Foundation;
using UIKit;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.CustomControls;

namespace Ralmevik.iOS.Views.Cells;

[Register("PoolAddEquipmentTableViewCell")]
public class PoolAddEquipmentTableViewCell : BaseTableViewCell
{
    static PoolAddEquipmentTableViewCell()
    {
    }

    protected override void Setup()
    {

    }
    protected override void ApplyBindings()
    {
    }

    [Outlet]
    DynamicHeightTableView TableView { get; set; }

    void ReleaseDesignerOutlets()
    {
        if (TableView != null)
        {
            TableView.Dispose();
            TableView = null;
        }
    }
}
