// Types the account form screens (CreateAccount, ForgotPassword, ResetPassword, CheckBalance) name.
using System;
using System.Collections;
using System.Globalization;
using MvvmCross.Converters;
using UIKit;

namespace Ralmevik.iOS.Account
{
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
