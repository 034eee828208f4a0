using System;
using System.Globalization;
using CoreAnimation;
using CoreGraphics;
using MvvmCross.Converters;
using UIKit;

namespace Ralmevik.iOS.Helpers
{
    /// <summary>Gradients of the app theme.</summary>
    public static class AppGradients
    {
        /// <summary>Deep to light pool blue, top to bottom.</summary>
        public static readonly UIColor[] PoolsBackgroundColors =
        {
            UIColor.FromRGB(0, 83, 159),
            UIColor.FromRGB(0, 172, 255)
        };
    }

    /// <summary>Draws gradients into views.</summary>
    public static class GradientHelper
    {
        /// <summary>Fills the view with the colours in order (top to bottom, or left to right when not vertical).</summary>
        public static void BackgroundGradient(UIView view, UIColor[] colors, bool vertical)
        {
            var gradient = new CAGradientLayer
            {
                Frame = view.Bounds,
                Colors = Array.ConvertAll(colors, c => c.CGColor),
                StartPoint = vertical ? new CGPoint(0.5, 0) : new CGPoint(0, 0.5),
                EndPoint = vertical ? new CGPoint(0.5, 1) : new CGPoint(1, 0.5)
            };
            view.Layer.InsertSublayer(gradient, 0);
        }
    }

    /// <summary>A one-way converter made from a function.</summary>
    public class FunctionValueConverter<TFrom, TTo> : MvxValueConverter<TFrom, TTo>
    {
        readonly Func<TFrom, TTo> _convert;

        public FunctionValueConverter(Func<TFrom, TTo> convert)
        {
            _convert = convert;
        }

        protected override TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture) => _convert(value);
    }

    /// <summary>A form colour (System.Drawing) as the UIColor a view shows.</summary>
    public class FormColor : MvxValueConverter<System.Drawing.Color, UIColor>
    {
        protected override UIColor Convert(System.Drawing.Color value, Type targetType, object parameter, CultureInfo culture) =>
            UIColor.FromRGBA(value.R, value.G, value.B, value.A);
    }

    /// <summary>A text as VoiceOver reads it: the empty string for none.</summary>
    public class Accessible : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture) => value ?? string.Empty;
    }
}

namespace Ralmevik.iOS.Helpers
{
    public static class TextTruncation
    {
        /// <summary>The text cut to at most length characters, ending in "…" when cut and ellipsis is asked.</summary>
        public static string Truncate(this string text, int length, bool ellipsis)
        {
            if (text == null || text.Length <= length)
                return text;
            return ellipsis ? text.Substring(0, length - 1) + "…" : text.Substring(0, length);
        }
    }
}
