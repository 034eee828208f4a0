using System;
using System.Globalization;
using MvvmCross.Converters;

namespace Ralmevik.iOS.Converters
{
    /// <summary>A number as the app shows it: at most one decimal (3.5, 4).</summary>
    public class FormattedNumberConverter : MvxValueConverter<double, string>
    {
        protected override string Convert(double value, Type targetType, object parameter, CultureInfo culture)
            => value.ToString("0.#", culture);
    }
}
