/*
 * Shows a view only when the bound string is non-empty; a whitespace-only string still counts as
 * Visible, unlike StringToBoolConverter.
 */
using Android.Views;
using MvvmCross.Converters;

namespace Ralmevik.Droid.Converters
{
    public class TextToVisibilityConverter : MvxValueConverter<string, ViewStates>
    {
        public const string Name = "TextToVisibility";

        protected override ViewStates Convert(string value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => string.IsNullOrEmpty(value) == false ? ViewStates.Visible : ViewStates.Gone;
    }
}
