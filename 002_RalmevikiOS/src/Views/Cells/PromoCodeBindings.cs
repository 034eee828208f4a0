using System;
using System.Globalization;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// A view as a binding target whose bound value goes through a conversion first: a bool result
    /// enables the control (or dims any other view).
    /// </summary>
    public class ViewConversionTarget
    {
        public ViewConversionTarget(UIView view) => View = view;

        public UIView View { get; }

        public Func<object, object> Conversion { get; set; }

        public object Value
        {
            set
            {
                var result = Conversion == null ? value : Conversion(value);
                if (result is not bool enabled)
                    return;
                if (View is UIControl control)
                    control.Enabled = enabled;
                else
                    View.Alpha = enabled ? 1f : 0.5f;
            }
        }

        /// <summary>The button's tap command (the view is a RoundedCornerButton).</summary>
        public System.Windows.Input.ICommand TouchUpCommand
        {
            get => (View as Ralmevik.iOS.CustomControls.RoundedCornerButton)?.Command;
            set { if (View is Ralmevik.iOS.CustomControls.RoundedCornerButton button) button.Command = value; }
        }

        /// <summary>Shows the view when the (converted) bound value is true, hides it when false.</summary>
        public object Visible
        {
            set
            {
                var result = Conversion == null ? value : Conversion(value);
                if (result is bool visible)
                    View.Hidden = !visible;
            }
        }
    }

    /// <summary>
    /// Binding target names of the promo code cell's views.
    /// </summary>
    public static class PromoCodeBindingExtensions
    {
        public static ViewConversionTarget Binding(this UIView view) => new ViewConversionTarget(view);

        public static string BindConversion(this ViewConversionTarget target, Func<object, object> conversion)
        {
            target.Conversion = conversion;
            return nameof(ViewConversionTarget.Value);
        }

        /// <summary>The label shows the error text.</summary>
        public static string BindError(this UILabel label) => nameof(UILabel.Text);

        public static string BindSelectedCommandCompleteEdit(this FormatTextField textField) => nameof(FormatTextField.SelectedCommandCompleteEdit);
    }
}

namespace Ralmevik.iOS.Converters
{
    /// <summary>
    /// The promo code's apply state ("True" or "False") as whether the Apply button, its label
    /// ("" as parameter) or the code field ("1") is enabled.
    /// </summary>
    public class PromoCodeConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => string.Equals(value?.ToString(), bool.TrueString, StringComparison.OrdinalIgnoreCase) || (parameter as string) == "1";
    }
}
