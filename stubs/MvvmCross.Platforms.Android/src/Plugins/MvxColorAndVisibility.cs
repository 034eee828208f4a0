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
