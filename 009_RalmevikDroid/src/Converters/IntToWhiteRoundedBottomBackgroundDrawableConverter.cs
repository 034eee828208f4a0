/*
 * Builds a white rectangle whose bottom corners are rounded by a radius given in dp. Register adds
 * it under Name, overwriting any existing entry.
 */
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using MvvmCross.Converters;
using System;

namespace Ralmevik.Droid.Converters
{
    public class IntToWhiteRoundedBottomBackgroundDrawableConverter : MvxValueConverter<int, Drawable>
    {
        public new const string Name = "IntToWhiteRoundedBottomBackgroundDrawable";
        public static void Register(IMvxValueConverterRegistry registry)
        {
            registry.AddOrOverwrite(Name, new IntToWhiteRoundedBottomBackgroundDrawableConverter());
        }

        protected override Drawable Convert(int value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Fallback when display metrics are unavailable: the value is used as raw pixels.
            var radius = (float)value;

            if (Application.Context?.Resources?.DisplayMetrics != null)
            {
                // Converts dp to pixels; 8 dp on a density of 2.0 gives a 16 px radius.
                radius = TypedValue.ApplyDimension(ComplexUnitType.Dip, value, Application.Context.Resources.DisplayMetrics);
            }

            GradientDrawable gd = new GradientDrawable();
            gd.SetShape(ShapeType.Rectangle);
            // Pairs are x,y radii for top-left, top-right, bottom-right, bottom-left, so the top
            // stays square and only the bottom is rounded.
            gd.SetCornerRadii(new float[] { 0, 0, 0, 0, radius, radius, radius, radius });
            gd.SetColor((int)Color.White);
            return gd;
        }
    }
}
