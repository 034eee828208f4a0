/*
 * Negates a bound boolean.
 */
using MvvmCross.Converters;
using System;

namespace Ralmevik.Droid.Converters
{
    public class InvertedBoolConverter : MvxValueConverter<bool, bool>
    {
        protected override bool Convert(bool value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => !value;
    }
}
