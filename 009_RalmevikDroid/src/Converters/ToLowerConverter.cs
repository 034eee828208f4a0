/*
 * Lowercases the bound string using the current culture; null stays null.
 */
using MvvmCross.Converters;

namespace Ralmevik.Droid.Converters
{
    public class ToLowerConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => value?.ToLower() ?? null;
    }
}
