/*
 * Flips a bound bool in both directions, so a two-way binding round-trips: the view shows false
 * for true and writes true back when it reports false.
 */
using MvvmCross.Converters;

namespace Ralmevik.iOS.Converters
{
    public class InverseBoolConverter : MvxValueConverter<bool, bool>
    {
        public const string Name = "InverseBoolConverter";

        protected override bool Convert(bool value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) => !value;

        protected override bool ConvertBack(bool value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) => !value;
    }
}
