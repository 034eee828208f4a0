// Types LoginViewController.cs names that the first commit declares nowhere.
namespace Ralmevik.iOS.Views
{
    /// <summary>A cell view model LoginViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class AforeHeadingCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell LoginViewController names for its rows; it binds nothing.</summary>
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

    /// <summary>A cell view model LoginViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class AforeSubheadingCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell LoginViewController names for its rows; it binds nothing.</summary>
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

    /// <summary>A cell view model LoginViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class AforeTextCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell LoginViewController names for its rows; it binds nothing.</summary>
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

    /// <summary>A cell view model LoginViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class AforeInputCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell LoginViewController names for its rows; it binds nothing.</summary>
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

    /// <summary>A cell view model LoginViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class AforeLiteralHTMLCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell LoginViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(AforeLiteralHTMLCell))]
    public class AforeLiteralHTMLCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public AforeLiteralHTMLCell()
        {
        }

        public AforeLiteralHTMLCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>A cell view model LoginViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class MessageBoxCellViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell LoginViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(MessageBoxCell))]
    public class MessageBoxCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public MessageBoxCell()
        {
        }

        public MessageBoxCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>A cell view model LoginViewController maps a cell to; it holds nothing the screen reads.</summary>
    public class LoginCaptionedCheckBoxViewModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel
    {
    }

    /// <summary>The cell LoginViewController names for its rows; it binds nothing.</summary>
    [Foundation.Register(nameof(LoginCaptionedCheckBoxCell))]
    public class LoginCaptionedCheckBoxCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public LoginCaptionedCheckBoxCell()
        {
        }

        public LoginCaptionedCheckBoxCell(System.IntPtr handle) : base(handle)
        {
        }
    }

    /// <summary>The cell LoginViewController names for its rows; it binds nothing.</summary>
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

    /// <summary>The cell LoginViewController names for its rows; it binds nothing.</summary>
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
