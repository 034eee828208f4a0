using System;
using System.Globalization;
using MvvmCross.Converters;
using UIKit;

namespace Ralmevik.iOS
{
    /// <summary>An image named by its asset name (e.g. "ic_radio_button_checked") to the bundle's UIImage.</summary>
    public class StringToUIImageValueConverter : MvxValueConverter<string, UIImage>
    {
        public static readonly StringToUIImageValueConverter Instance = new StringToUIImageValueConverter();

        protected override UIImage Convert(string value, Type targetType, object parameter, CultureInfo culture)
            => string.IsNullOrWhiteSpace(value) ? null : UIImage.FromBundle(value);
    }
}
