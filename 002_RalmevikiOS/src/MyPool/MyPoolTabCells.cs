// The cells and cell view models MyPoolTabViewController.cs maps.
namespace Ralmevik.iOS.MyPool
{
    /// <summary>A cell view model MyPoolTabViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class MyPoolItemViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell MyPoolTabViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(MyPoolCell))]
    public class MyPoolCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public MyPoolCell()
        {
        }

        public MyPoolCell(System.IntPtr handle) : base(handle)
        {
        }
    }
}
