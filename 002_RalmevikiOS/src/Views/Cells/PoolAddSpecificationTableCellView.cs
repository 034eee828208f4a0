/*
 * Wraps one DynamicHeightTableView outlet in a cell. Setup and ApplyBindings are empty overrides
 * that skip the base versions, and ReleaseDesignerOutlets disposes the nested table and then nulls
 * it.
 */
using Foundation;
using UIKit;

using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.CustomControls;

namespace Ralmevik.iOS.Views.Cells;

[Register("PoolAddSpecificationTableCellView")]
public class PoolAddSpecificationTableCellView : BaseTableViewCell
{
    static PoolAddSpecificationTableCellView()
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
