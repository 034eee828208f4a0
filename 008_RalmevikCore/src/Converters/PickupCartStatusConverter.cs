/*
 * MvvmCross binding converter that turns a boolean pickup status into one of two fixed resource
 * name strings: "ic_cartob_dblue" for true and "ic_cartob_red" for false.
 */
using System;
using MvvmCross.Converters;
using System.Globalization;

namespace Ralmevik.Core.Converters
{
    public class PickupCartStatusConverter : MvxValueConverter<bool, string>
    {
        protected override string Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value)
            {
                return "ic_cartob_dblue";
            }
            else
            {
                return "ic_cartob_red";
            }
        }
    }
}
