// Stand-in for the MvvmCross Color plugin (colour converters and the iOS native colour) and the
// Visibility plugin (visibility converters), written from the iOS app's callers.
using System;
using System.Drawing;
using System.Globalization;
using MvvmCross.Converters;
using UIKit;

namespace MvvmCross.Plugin.Color
{
    /// <summary>"#RRGGBB" or "#AARRGGBB" (or "RRGGBB") to a native colour.</summary>
    public class MvxRGBValueConverter : MvxValueConverter<string, UIColor>
    {
        protected override UIColor Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            if (string.IsNullOrWhiteSpace(value))
                return null;
            var hex = value.Trim().TrimStart('#');
            if (!uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var argb))
                return null;
            if (hex.Length <= 6)
                argb |= 0xFF000000;
            return Platforms.Ios.MvxColorExtensions.ToNativeColor(System.Drawing.Color.FromArgb((int)argb));
        }
    }
}

namespace MvvmCross.Plugin.Color.Platforms.Ios
{
    public static class MvxColorExtensions
    {
        /// <summary>The UIColor of a colour.</summary>
        public static UIColor ToNativeColor(this System.Drawing.Color color)
            => UIColor.FromRGBA(color.R, color.G, color.B, color.A);
    }

    /// <summary>A colour (System.Drawing.Color) to its UIColor.</summary>
    public class MvxNativeColorValueConverter : MvxValueConverter<System.Drawing.Color, UIColor>
    {
        protected override UIColor Convert(System.Drawing.Color value, Type targetType, object parameter, CultureInfo culture)
            => value.ToNativeColor();
    }
}

namespace MvvmCross.Plugin.Visibility
{
    /// <summary>A value to whether it is visible: true for a truthy value.</summary>
    public class MvxVisibilityValueConverter : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => MvxVisibilityExtensions.IsVisible(value);
    }

    public class MvxInvertedVisibilityValueConverter : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => !MvxVisibilityExtensions.IsVisible(value);
    }
}
