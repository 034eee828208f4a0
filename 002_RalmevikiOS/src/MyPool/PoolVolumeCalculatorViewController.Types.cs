// Types PoolVolumeCalculatorViewController.cs names that the first commit declares nowhere.
namespace Ralmevik.iOS.MyPool
{
    /// <summary>A cell view model PoolVolumeCalculatorViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class PoolVolumeItemViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }
}

namespace Ralmevik.iOS.Contact
{
    /// <summary>The cell PoolVolumeCalculatorViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(PoolsMeasureCell))]
    public class PoolsMeasureCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public PoolsMeasureCell()
        {
        }

        public PoolsMeasureCell(System.IntPtr handle) : base(handle)
        {
        }
    }
}
