using System;

namespace Ralmevik.iOS.Views.Checkout
{
    /// <summary>
    /// The height of the address dialog's card for a number of addresses: 90 points each.
    /// </summary>
    public class ItemsToCGFloatForDialogConverter : MvvmCross.Converters.MvxValueConverter<int, nfloat>
    {
        protected override nfloat Convert(int value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => value * 90;
    }
}
