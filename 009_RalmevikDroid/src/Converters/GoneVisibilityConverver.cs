using Android.Views;
using MvvmCross.Converters;
using System;

namespace Ralmevik.Droid.Converters
{

    /// <summary>
    /// Hides a view when the flag is true: true maps to Gone and false to Visible.
    /// </summary>
    public class GoneVisibilityConverver : MvxValueConverter<bool, ViewStates>
    {
        protected override ViewStates Convert(bool value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => value ? ViewStates.Gone : ViewStates.Visible;

    }
}
