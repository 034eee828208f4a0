/*
 * Holds the shared form styling and a converter that turns colour text into a UIColor for
 * bindings. Every style property is expression-bodied, so each read builds a new UIColor or
 * UIFont.
 */
using System;
using System.Globalization;
using CoreGraphics;
using MvvmCross.Converters;
using UIKit;

namespace Ralmevik.iOS
{
    /// <summary>The fonts, colours and border of the app's forms and cards.</summary>
    public static class FormHelpers
    {
        public static nfloat FieldBorderThickness => 1f;
        public static CGColor FormFieldBorderColor => UIColor.FromRGB(216, 216, 216).CGColor;
        public static UIColor FormTitleColor => UIColor.FromRGB(26, 26, 26);
        public static UIColor FormParagraphColor => UIColor.FromRGB(74, 74, 74);
        public static UIColor GreyColor => UIColor.FromRGB(155, 155, 155);
        public static UIFont FormTitleFont => UIFont.BoldSystemFontOfSize(16f);
        public static UIFont FormParagraphFont => UIFont.SystemFontOfSize(14f);
        public static UIFont FormFieldsFont => UIFont.SystemFontOfSize(16f);
        public static UIFont FontHeadings => UIFont.BoldSystemFontOfSize(20f);
        public static UIFont FontHints => UIFont.SystemFontOfSize(12f);
        public static UIFont FontParagraphNormal => UIFont.SystemFontOfSize(14f);
        public static UIFont FontParagraphSemibold => UIFont.SystemFontOfSize(14f, UIFontWeight.Semibold);
    }

    /// <summary>A colour given as text ("#RRGGBB", "#AARRGGBB" or a named colour) to its UIColor.</summary>
    public class StringToUIColorValueConverter : MvxValueConverter<string, UIColor>
    {
        /// <summary>
        /// One shared instance serves any code that uses this converter directly.
        /// </summary>
        public static readonly StringToUIColorValueConverter Instance = new StringToUIColorValueConverter();

        protected override UIColor Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null, empty or blank text yields null rather than a colour.
            if (string.IsNullOrWhiteSpace(value))
                return null;
            // Text that starts with '#' after trimming goes to ColorFormatter.HexToColor. Any
            // other text is first looked up with UIColor.FromName and falls back to HexToColor
            // when no colour by that name exists.
            return value.Trim().StartsWith("#", StringComparison.Ordinal)
                ? Tools.ColorFormatter.HexToColor(value)
                : UIColor.FromName(value.Trim()) ?? Tools.ColorFormatter.HexToColor(value);
        }
    }
}
