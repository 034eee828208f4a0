using System;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Converters;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// The cells' corner radii.
    /// </summary>
    public static class Style
    {
        public static nfloat ViewCornerRadMedium => BaseDimensions.BoxCornerRadius;
    }

    /// <summary>
    /// A view's target property bound by name to a source path of the cell, through a converter.
    /// </summary>
    public static class ConvertedCellBindingExtensions
    {
        public static void Bind(this UIView view, string targetName, string sourcePath, IMvxValueConverter converter)
        {
            var owner = view.Superview;
            while (owner != null && owner is not IMvxBindingContextOwner)
                owner = owner.Superview;
            (owner as IMvxBindingContextOwner)?.CreateBinding(view).For(targetName).To(sourcePath).WithConversion(converter).Apply();
        }
    }

    /// <summary>
    /// The address type pill's background: light gray while the address has a type, clear without.
    /// </summary>
    public class CartCategoryPillBackgroundColorValueConverter : MvxValueConverter<string, UIColor>
    {
        protected override UIColor Convert(string value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => string.IsNullOrEmpty(value) ? UIColor.Clear : UIColor.FromRGB(242, 242, 242);
    }

    /// <summary>
    /// The address type pill's border: gray while the address has a type, clear without.
    /// </summary>
    public class CartCategoryLabelBorderConverter : MvxValueConverter<string, CoreGraphics.CGColor>
    {
        protected override CoreGraphics.CGColor Convert(string value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => (string.IsNullOrEmpty(value) ? UIColor.Clear : UIColor.Gray).CGColor;
    }
}

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// The form cells' fonts.
    /// </summary>
    public static class MetaConstants
    {
        public static UIFont MetropolisRegular16 => FontHelper.SystemRegularFontWithSize(16);
    }

    /// <summary>
    /// A colour given as "#RRGGBB" text or as a colour value, as a UIColor.
    /// </summary>
    public class StringToUIColorValueConverter : MvxValueConverter
    {
        public static readonly StringToUIColorValueConverter Instance = new StringToUIColorValueConverter();

        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => ToUIColor(value);

        internal static UIColor ToUIColor(object value)
        {
            if (value is System.Drawing.Color color)
                return UIColor.FromRGBA(color.R, color.G, color.B, color.A);
            if (value is string text && text.StartsWith("#") && text.Length == 7
                && int.TryParse(text.Substring(1), System.Globalization.NumberStyles.HexNumber, null, out var rgb))
                return UIColor.FromRGB((rgb >> 16) & 0xFF, (rgb >> 8) & 0xFF, rgb & 0xFF);
            return null;
        }
    }

    /// <summary>
    /// The same colour as a layer's CGColor, or as the view's colour where the target is a UIColor.
    /// </summary>
    public class StringToCGColorValueConverter : MvxValueConverter
    {
        public static readonly StringToCGColorValueConverter Instance = new StringToCGColorValueConverter();

        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => targetType == typeof(UIColor) ? StringToUIColorValueConverter.ToUIColor(value) : StringToUIColorValueConverter.ToUIColor(value)?.CGColor;
    }

    /// <summary>
    /// A text field's placeholder text, in the app's placeholder gray.
    /// </summary>
    public class PlaceholderStingToAttributedStringValueConverter : MvxValueConverter
    {
        public static readonly PlaceholderStingToAttributedStringValueConverter Instance = new PlaceholderStingToAttributedStringValueConverter();

        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => new Foundation.NSAttributedString(value as string ?? string.Empty, foregroundColor: UIColor.Gray);
    }

    /// <summary>
    /// A text as an attributed text.
    /// </summary>
    public class StringToAttributedStringValueConverter : MvxValueConverter
    {
        public static readonly StringToAttributedStringValueConverter Instance = new StringToAttributedStringValueConverter();

        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => new Foundation.NSAttributedString(value as string ?? string.Empty);
    }
}

// Namespaces the checkout cells name, holding nothing of this version.
namespace Ralmevik.iOS.ViewModel.Checkout { }

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// An HTML text as an attributed text: tags dropped, line breaks kept.
    /// </summary>
    public class MutableAttributeHtmlStringValueConverter : MvxValueConverter
    {
        public static readonly MutableAttributeHtmlStringValueConverter Instance = new MutableAttributeHtmlStringValueConverter();

        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var html = value as string ?? string.Empty;
            var text = System.Text.RegularExpressions.Regex.Replace(html, "<br\\s*/?>|</p>", "\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            return new Foundation.NSMutableAttributedString(System.Text.RegularExpressions.Regex.Replace(text, "<[^>]+>", string.Empty));
        }
    }

    /// <summary>
    /// A flag turned around.
    /// </summary>
    public class InverseBoolWithConvertion : MvxValueConverter<bool, bool>
    {
        public static readonly InverseBoolWithConvertion Instance = new InverseBoolWithConvertion();

        protected override bool Convert(bool value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => !value;
    }
}
