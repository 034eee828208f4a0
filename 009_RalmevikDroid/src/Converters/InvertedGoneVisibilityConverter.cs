using Android.Views;
using MvvmCross.Converters;
using System;

namespace Ralmevik.Droid.Converters
{

    /// <summary>
    /// Shows a view when the flag is true: true maps to Visible and false to Gone.
    /// </summary>
    public class InvertedGoneVisibilityConverter : MvxValueConverter<bool, ViewStates>
    {
        protected override ViewStates Convert(bool value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => value ? ViewStates.Visible : ViewStates.Gone;

    }
}
