// The cells and cell view models PerksTabViewController.cs maps.
namespace Ralmevik.iOS.Views.Account
{
    /// <summary>A cell view model PerksTabViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class ManageMyAccountHeaderCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>A cell view model PerksTabViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class MyPerksPersonalizedCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>A cell view model PerksTabViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class MyPerksEarnHowToCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>A cell view model PerksTabViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class MyPerksOptInCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell PerksTabViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(ManageMyAccountHeaderTableViewCell))]
    public class ManageMyAccountHeaderTableViewCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public ManageMyAccountHeaderTableViewCell()
        {
        }

        public ManageMyAccountHeaderTableViewCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>The cell PerksTabViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(MyPerksPersonalizedTableViewCell))]
    public class MyPerksPersonalizedTableViewCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public MyPerksPersonalizedTableViewCell()
        {
        }

        public MyPerksPersonalizedTableViewCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>The cell PerksTabViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(MyPerksEarnHowToTableViewCell))]
    public class MyPerksEarnHowToTableViewCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public MyPerksEarnHowToTableViewCell()
        {
        }

        public MyPerksEarnHowToTableViewCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>The cell PerksTabViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(MyPerksOptInTableViewCell))]
    public class MyPerksOptInTableViewCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public MyPerksOptInTableViewCell()
        {
        }

        public MyPerksOptInTableViewCell(System.IntPtr handle) : base(handle)
        {
        }
    }
}
