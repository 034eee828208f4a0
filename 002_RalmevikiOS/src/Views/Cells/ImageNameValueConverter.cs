using System;
using System.Globalization;
using MvvmCross.Converters;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>An image name from a cell view model to the bundle's image of that name (none for no name).</summary>
    public class ImageNameValueConverter : MvxValueConverter<string, UIImage>
    {
        public static readonly ImageNameValueConverter Instance = new ImageNameValueConverter();

        protected override UIImage Convert(string value, Type targetType, object parameter, CultureInfo culture)
            => string.IsNullOrWhiteSpace(value) ? null : UIImage.FromBundle(value);
    }
}
