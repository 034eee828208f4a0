/*
 * Selects a rounded button background for a bound enabled flag: true gives the active drawable and
 * false the inactive one. Register adds it under Name, overwriting any converter already there,
 * and it loads drawables through the application context.
 */
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using AndroidX.Core.Content;
using Ralmevik.Core.Tools.Constants;
using MvvmCross.Converters;
using System;

namespace Ralmevik.Droid.Converters
{
    public class EnableStateToBackgroundDrawableConverter : MvxValueConverter<bool, Drawable>
    {
        public const string Name = "EnableStateToBackgroundDrawable";

        public static void Register(IMvxValueConverterRegistry registry)
        {
            registry.AddOrOverwrite(Name, new EnableStateToBackgroundDrawableConverter());
        }

        protected override Drawable Convert(bool value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A new drawable is fetched on every conversion, so views do not share one mutable
            // drawable state.
            return ContextCompat.GetDrawable(Application.Context, value == true ? Resource.Drawable.rounded_button_active : Resource.Drawable.rounded_button_inactive);
        }
    }
}
