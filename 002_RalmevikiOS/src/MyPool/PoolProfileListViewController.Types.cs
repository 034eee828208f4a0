// Types PoolProfileListViewController.cs names that the first commit declares nowhere.
namespace Ralmevik.iOS.MyPool
{
    /// <summary>A cell view model PoolProfileListViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class PoolProfileItemViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell PoolProfileListViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(PoolProfilesCell))]
    public class PoolProfilesCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public PoolProfilesCell()
        {
        }

        public PoolProfilesCell(System.IntPtr handle) : base(handle)
        {
        }
    }
}
