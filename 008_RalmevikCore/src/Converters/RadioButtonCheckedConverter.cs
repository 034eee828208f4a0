/*
 * MvvmCross binding converter that maps a bound boolean to a resource name,
 * "ic_radio_button_checked" for true and "ic_radio_button_unchecked" for false, ignoring parameter
 * and culture.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Ralmevik.Core.Converters
{
    public class RadioButtonCheckedConverter : MvxValueConverter<bool, string>
    {
        protected override string Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value)
            {
                return "ic_radio_button_checked";
            }
            else
            {
                return "ic_radio_button_unchecked";
            }
        }
    }
}
