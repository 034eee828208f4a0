using System;
using System.Globalization;
using System.Runtime.InteropServices;
using CoreGraphics;
using MvvmCross.Converters;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>The fonts, colours and radius the entry cells style themselves with.</summary>
    public static class StyleSheet
    {
        public static UIFont InputsPlaceHolder => UIFont.SystemFontOfSize(Dimens.InputPlaceHolderFontSize);
        public static UIColor ColorLight => UIColor.FromRGB(155, 155, 155);
        public static NFloat CornerRadius => BaseDimensions.BoxCornerRadius;
        public static UIFont SubTitleFont => UIFont.BoldSystemFontOfSize(18f);
        public static UIFont SubMessageFont => UIFont.SystemFontOfSize(14f);
        public static UIColor ColorTitle => UIColor.FromRGB(33, 33, 33);
    }

    /// <summary>The sizes the entry cells lay out with.</summary>
    public static class Dimens
    {
        public const float InputPlaceHolderFontSize = 14f;
        public const float ScanButtonSize = 24f;
    }

    /// <summary>Whether the field is in error, as its border colour: red in error, else light grey.</summary>
    public class ErrorHighlightConverter : MvxValueConverter<bool, CGColor>
    {
        protected override CGColor Convert(bool value, Type targetType, object parameter, CultureInfo culture)
            => value ? UIColor.FromRGB(174, 10, 0).CGColor : MaterialDesign.Tertiary20.CGColor;
    }

    /// <summary>The target names the entry cells bind by.</summary>
    public static class EntryCellBindingExtensions
    {
        /// <summary>The name of a view's layer border colour as a binding target.</summary>
        public static string BindLayerColor(this UIView view) => "Layer.BorderColor";
    }
}

namespace Ralmevik.iOS.Views.Cells
{
    public static class EntryCellFluentExtensions
    {
        /// <summary>Binds the target to a constant value instead of a source path.</summary>
        public static MvvmCross.Binding.BindingContext.MvxFluentBindingDescription<TTarget, TSource> ToConstant<TTarget, TSource>(
            this MvvmCross.Binding.BindingContext.MvxFluentBindingDescription<TTarget, TSource> description, object value)
            where TTarget : class
        {
            description.Description.SetSourceConstant(value);
            return description;
        }
    }
}

namespace Ralmevik.iOS.ViewModels.Entries
{
    /// <summary>The states a password entry is drawn in.</summary>
    public enum EntryState
    {
        IsDefault,
        IsReactivated,
        IsFilled,
        IsFocused,
        IsSelected,
        IsDeselected,
        IsDisabled,
        IsError,
    }

    /// <summary>
    /// What the password cell reads from its data context, by name;
    /// Core's PasswordEntryCellViewModel is what the cell is given.
    /// </summary>
    public interface PasswordEntryCellData
    {
        EntryState State { get; }
        string Value { get; set; }
        string HintText { get; }
        Ralmevik.Core.Tools.Enums.TextInputType InputType { get; }
        int MaxLength { get; }
        int NeedMargin { get; }
        MvvmCross.ViewModels.IMvxInteraction<bool> SecureTextEntryInteraction { get; }
        string DisclaimerText { get; }
        UIKit.UIColor ErrorColor { get; }
        string ErrorMessage { get; }
        bool IsOptional { get; }
        bool HideRoundedBackground { get; }
    }
}

namespace Ralmevik.iOS.Views.Cells
{
    public static class PasswordFieldExtensions
    {
        /// <summary>Shows the password if hidden, hides it if shown.</summary>
        public static void TogglePasswordReveal(this FormatTextField field) => field.ToggleSecureEntry(!field.SecureTextEntry);
    }
}

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// What the button cell reads from its data context, by name;
    /// Core's ButtonCellViewModel is what the cell is given.
    /// </summary>
    public interface BaseButtonTablewViewCellViewModel
    {
        string Title { get; }
        MvvmCross.Commands.IMvxAsyncCommand ActionCommand { get; }
        bool CanExecute { get; }
        bool ButtonColorMode { get; }
        bool ButtonTextColorMode { get; }
        bool IsVisible { get; }
        bool ReduseButtonSize { get; }
    }

    /// <summary>The title as shown on a button: its first letter capitalised.</summary>
    public class TranslationToStringTitleCapitalizedValueConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
            => string.IsNullOrEmpty(value) ? value : char.ToUpper(value[0], culture) + value.Substring(1);
    }

    /// <summary>Whether the button is enabled, passed on as it is.</summary>
    public class ColorButtonEnableConverter : MvxValueConverter<bool, bool>
    {
        protected override bool Convert(bool value, Type targetType, object parameter, CultureInfo culture) => value;
    }

    /// <summary>Visible to hidden: true gives false.</summary>
    public class InvertedBoolToHiddenValueConverter : MvxValueConverter<bool, bool>
    {
        protected override bool Convert(bool value, Type targetType, object parameter, CultureInfo culture) => !value;
    }

    /// <summary>The negation of the flag.</summary>
    public class InvertedBoolConverter : MvxValueConverter<bool, bool>
    {
        protected override bool Convert(bool value, Type targetType, object parameter, CultureInfo culture) => !value;
    }

    public static class RoundedCornerButtonResourceExtensions
    {
        extension(Ralmevik.iOS.CustomControls.RoundedCornerButton button)
        {
            /// <summary>The layer the button's colour is drawn on, as a binding target.</summary>
            public CoreAnimation.CALayer RoundedCornerButtonColorResource => button.Layer;

            /// <summary>The button's title label, whose text colour follows the mode, as a binding target.</summary>
            public UILabel RoundedCornerButtonTextColorResource => button.TitleLabel;
        }
    }
}
