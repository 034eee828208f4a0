/*
 * MvvmCross binding converter that picks a resource name from a boolean status: "img_cardwavesbkg"
 * when true and its "_red" variant when false, ignoring parameter and culture.
 */
using System;
using MvvmCross.Converters;
using System.Globalization;

namespace Ralmevik.Core.Converters
{
    public class PickupWaveStatusConverter : MvxValueConverter<bool, string>
    {
        protected override string Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value)
            {
                return "img_cardwavesbkg";
            }
            else
            {
                return "img_cardwavesbkg_red";
            }
        }
    }
}
