// The converters the shipping-method cells name.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using MvvmCross.Converters;
using UIKit;

namespace Ralmevik.Core.MvxConverters
{
    /// <summary>A selection as the radio button's image: checked or unchecked.</summary>
    public class SelectRadioButtonValueConverter : MvxValueConverter<bool, UIImage>
    {
        protected override UIImage Convert(bool value, Type targetType, object parameter, CultureInfo culture)
            => UIImage.FromBundle(value ? "ic_radio_button_checked" : "ic_radio_button_unchecked");
    }

    /// <summary>A list's items of type T, as an array.</summary>
    public class ObservableCollectionToArrayValueConverter<T> : MvxValueConverter<IEnumerable, T[]>
    {
        protected override T[] Convert(IEnumerable value, Type targetType, object parameter, CultureInfo culture)
            => value?.OfType<T>().ToArray();
    }
}
