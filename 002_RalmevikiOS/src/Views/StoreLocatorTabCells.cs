// The cells and cell view models StoreLocatorTabViewController.cs maps.
namespace Ralmevik.iOS.Views
{
    /// <summary>A cell view model StoreLocatorTabViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class StoreLocatorIntroductionCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell StoreLocatorTabViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(StoreLocatorIntroductionCell))]
    public class StoreLocatorIntroductionCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public StoreLocatorIntroductionCell()
        {
        }

        public StoreLocatorIntroductionCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>A cell view model StoreLocatorTabViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class StoreLocatorIntroductionHeaderCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell StoreLocatorTabViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(StoreLocatorIntroductionHeaderCell))]
    public class StoreLocatorIntroductionHeaderCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public StoreLocatorIntroductionHeaderCell()
        {
        }

        public StoreLocatorIntroductionHeaderCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>A cell view model StoreLocatorTabViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class FindYourLocationCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell StoreLocatorTabViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(FindYourLocationCell))]
    public class FindYourLocationCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public FindYourLocationCell()
        {
        }

        public FindYourLocationCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>A cell view model StoreLocatorTabViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class StoreLocatorHeaderCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell StoreLocatorTabViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(StoreLocatorHeaderCell))]
    public class StoreLocatorHeaderCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public StoreLocatorHeaderCell()
        {
        }

        public StoreLocatorHeaderCell(System.IntPtr handle) : base(handle)
        {
        }
    }
}
