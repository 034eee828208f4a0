/*
 * Chooses a rounded-corner background for a bound color. Register adds it under Name, overwriting
 * any existing entry.
 */
using Android.App;
using Android.Graphics.Drawables;
using AndroidX.Core.Content;
using Ralmevik.Core.Tools.Constants;
using MvvmCross.Converters;
using System;
using System.Drawing;

namespace Ralmevik.Droid.Converters
{
    public class MvxColorToDrawableConverter : MvxValueConverter<Color, Drawable>
    {
        public const string Name = "MvxColorToDrawable";

        public static void Register(IMvxValueConverterRegistry registry)
        {
            registry.AddOrOverwrite(Name, new MvxColorToDrawableConverter());
        }

        protected override Drawable Convert(Color value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // PeacockBlue selects the peacock-blue drawable; every other color falls back to the
            // gray one.
            return ContextCompat.GetDrawable(Application.Context, value == Colors.PeacockBlue == true ? Resource.Drawable.rounded_corners_peacock_blue : Resource.Drawable.rounded_corners_gray);
        }
    }
}
