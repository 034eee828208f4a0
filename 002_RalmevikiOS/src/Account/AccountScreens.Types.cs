// Types the account form screens (CreateAccount, ForgotPassword, ResetPassword, CheckBalance) name that the
// first commit declares nowhere.
using System;
using System.Collections;
using System.Globalization;
using MvvmCross.Converters;
using UIKit;

namespace Ralmevik.iOS.Account
{
    /// <summary>A cell model the account form screens map a cell to; Core's view models list their own cell view models instead.</summary>
    public class HeaderCellModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel { }

    /// <summary>A cell model the account form screens map a cell to.</summary>
    public class FormCellModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel { }

    /// <summary>A cell model the account form screens map a cell to.</summary>
    public class ButtonCellModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel { }

    /// <summary>A cell model the account form screens map a cell to.</summary>
    public class MessageCellModel : Ralmevik.Core.ViewModels.Cells.BaseCellViewModel { }

    /// <summary>The cell the account form screens name for header rows; it binds nothing.</summary>
    [Foundation.Register(nameof(HeaderCell))]
    public class HeaderCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public HeaderCell() { }
        public HeaderCell(IntPtr handle) : base(handle) { }
    }

    /// <summary>The cell the account form screens name for form rows; it binds nothing.</summary>
    [Foundation.Register(nameof(FormCell))]
    public class FormCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public FormCell() { }
        public FormCell(IntPtr handle) : base(handle) { }
    }

    /// <summary>The cell the account form screens name for button rows; it binds nothing.</summary>
    [Foundation.Register(nameof(ButtonCell))]
    public class ButtonCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public ButtonCell() { }
        public ButtonCell(IntPtr handle) : base(handle) { }
    }

    /// <summary>The cell the account form screens name for message rows; it binds nothing.</summary>
    [Foundation.Register(nameof(MessageCell))]
    public class MessageCell : Ralmevik.iOS.View.Base.BaseTableViewCell
    {
        public MessageCell() { }
        public MessageCell(IntPtr handle) : base(handle) { }
    }

    /// <summary>Shows the form's anchor button while the form has fields.</summary>
    public class KeyboardVisibilityConverter : MvxValueConverter<IEnumerable, bool>
    {
        protected override bool Convert(IEnumerable value, Type targetType, object parameter, CultureInfo culture)
            => value is ICollection fields && fields.Count > 0;
    }
}

namespace Ralmevik.iOS.Helpers
{
    /// <summary>The window and screen the form screens lay out against.</summary>
    public static class Platform
    {
        public static UIWindow GetCurrentUIWindow() => UIApplication.SharedApplication.KeyWindow;

        public static nfloat GetWidth() => UIScreen.MainScreen.Bounds.Width;
    }

    /// <summary>The layout sizes the form screens share.</summary>
    public static class ApplicationHelper
    {
        public const float Margin = 20f;
    }
}
