/*
 * MvvmCross binding converter that maps a boolean pickup status to display text from Strings:
 * ReadyForPickup when true, ProcessingOrder when false, ignoring parameter and culture.
 */
using System;
using Ralmevik.Core.Tools;
using MvvmCross.Converters;
using System.Globalization;

namespace Ralmevik.Core.Converters
{
    public class PickupStatusTextConverter : MvxValueConverter<bool, string>
    {
        protected override string Convert(bool value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value)
            {
                return Strings.ReadyForPickup;
            }
            else
            {
                return Strings.ProcessingOrder;
            }
        }
    }
}
