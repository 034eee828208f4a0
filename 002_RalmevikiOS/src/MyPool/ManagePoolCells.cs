// The cells and cell view models ManagePoolViewController.cs maps.
namespace Ralmevik.iOS.MyPool
{
    /// <summary>A "more" row view model ManagePoolViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class MoreItemViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>A pool-strata row view model ManagePoolViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class MyPoolItemStrataViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell ManagePoolViewController names for its "more" rows; it binds nothing.</summary>
    [Foundation.Register(nameof(MoreCell))]
    public class MoreCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
    }

    /// <summary>The cell ManagePoolViewController names for its pool-strata rows; it binds nothing.</summary>
    [Foundation.Register(nameof(PoolsStrataCell))]
    public class PoolsStrataCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
    }
}
