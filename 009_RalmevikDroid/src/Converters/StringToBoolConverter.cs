/*
 * Treats any string with visible characters as true; null, empty and whitespace-only strings map
 * to false.
 */
using MvvmCross.Converters;

namespace Ralmevik.Droid.Converters
{
    public class StringToBoolConverter : MvxValueConverter<string, bool>
    {
        protected override bool Convert(string value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => !string.IsNullOrWhiteSpace(value);
    }
}
