// Stand-in for the MvvmCross Color plugin (colour converters, the Android native colour) and the
// Visibility plugin (visibility converters giving Android ViewStates), plus namespaces the app
// imports from MvvmCross without using a type of them, written from the Android app's callers.
using System;
using System.Globalization;
using Android.Views;
using MvvmCross.Converters;

namespace MvvmCross.Plugin.Color
{
    /// <summary>"#RRGGBB" or "#AARRGGBB" (or without '#') to a native colour.</summary>
    public class MvxRGBValueConverter : MvxValueConverter<string, global::Android.Graphics.Color>
    {
        protected override global::Android.Graphics.Color Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            if (string.IsNullOrWhiteSpace(value))
                return global::Android.Graphics.Color.Transparent;
            var hex = value.Trim().TrimStart('#');
            if (!uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var argb))
                return global::Android.Graphics.Color.Transparent;
            if (hex.Length <= 6)
                argb |= 0xFF000000;
            return new global::Android.Graphics.Color((int)argb);
        }
    }
}

namespace MvvmCross.Plugin.Color.Platforms.Android
{
    public static class MvxColorExtensions
    {
        /// <summary>The Android colour of a colour.</summary>
        public static global::Android.Graphics.Color ToNativeColor(this System.Drawing.Color color)
            => new global::Android.Graphics.Color(color.R, color.G, color.B, color.A);

        public static global::Android.Graphics.Color ToNative(this System.Drawing.Color color) => color.ToNativeColor();
    }

    /// <summary>A colour (System.Drawing.Color) to its Android colour.</summary>
    public class MvxNativeColorValueConverter : MvxValueConverter<System.Drawing.Color, global::Android.Graphics.Color>
    {
        protected override global::Android.Graphics.Color Convert(System.Drawing.Color value, Type targetType, object parameter, CultureInfo culture)
            => value.ToNativeColor();
    }
}

namespace MvvmCross.Plugin.Visibility
{
    /// <summary>Whether a bound value means "visible": true, a non-empty string, a non-zero number, any other object.</summary>
    public static class MvxVisibilityExtensions
    {
        public static bool IsVisible(object value)
        {
            switch (value)
            {
                case null:
                    return false;
                case bool b:
                    return b;
                case string s:
                    return !string.IsNullOrEmpty(s);
                case int i:
                    return i != 0;
                case long l:
                    return l != 0;
                case double d:
                    return d != 0;
                case decimal m:
                    return m != 0;
                default:
                    return true;
            }
        }
    }

    /// <summary>A value to Visible when it is truthy, else Gone.</summary>
    public class MvxVisibilityValueConverter : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => MvxVisibilityExtensions.IsVisible(value) ? ViewStates.Visible : ViewStates.Gone;
    }

    public class MvxInvertedVisibilityValueConverter : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => MvxVisibilityExtensions.IsVisible(value) ? ViewStates.Gone : ViewStates.Visible;
    }
}

namespace MvvmCross.Drawable
{
    /// <summary>Keeps the namespace the app imports.</summary>
    internal static class NamespaceDoc
    {
    }
}

namespace MvvmCross.Platforms.Android.Binding.Views
{
    /// <summary>Keeps the namespace the app imports.</summary>
    internal static class NamespaceDoc
    {
    }
}
