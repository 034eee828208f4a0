// Types LoginViewController.cs (its header nibs) and the water-test screens (their cell
// mappings) name.
namespace Ralmevik.iOS.Views
{
    /// <summary>A cell view model the water-test screens map a cell to; it holds nothing the screen reads.</summary>
    public class AforeHeadingCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell the water-test screens name for their rows; it binds nothing.</summary>
    [Foundation.Register(nameof(AforeHeadingCell))]
    public class AforeHeadingCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public AforeHeadingCell()
        {
        }

        public AforeHeadingCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>A cell view model the water-test screens map a cell to; it holds nothing the screen reads.</summary>
    public class AforeSubheadingCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell the water-test screens name for their rows; it binds nothing.</summary>
    [Foundation.Register(nameof(AforeSubheadingCell))]
    public class AforeSubheadingCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public AforeSubheadingCell()
        {
        }

        public AforeSubheadingCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>A cell view model the water-test screens map a cell to; it holds nothing the screen reads.</summary>
    public class AforeTextCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell the water-test screens name for their rows; it binds nothing.</summary>
    [Foundation.Register(nameof(AforeTextCell))]
    public class AforeTextCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public AforeTextCell()
        {
        }

        public AforeTextCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>A cell view model the water-test screens map a cell to; it holds nothing the screen reads.</summary>
    public class AforeInputCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell the water-test screens name for their rows; it binds nothing.</summary>
    [Foundation.Register(nameof(AforeTextInputCell))]
    public class AforeTextInputCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public AforeTextInputCell()
        {
        }

        public AforeTextInputCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>The header LoginViewController registers; it binds nothing.</summary>
    [Foundation.Register(nameof(LoginHeadingAndSubheadingHeader))]
    public class LoginHeadingAndSubheadingHeader : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public LoginHeadingAndSubheadingHeader()
        {
        }

        public LoginHeadingAndSubheadingHeader(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>The header LoginViewController registers; it binds nothing.</summary>
    [Foundation.Register(nameof(NewToRalmevikHeader))]
    public class NewToRalmevikHeader : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public NewToRalmevikHeader()
        {
        }

        public NewToRalmevikHeader(System.IntPtr handle) : base(handle)
        {
        }
    }
}
