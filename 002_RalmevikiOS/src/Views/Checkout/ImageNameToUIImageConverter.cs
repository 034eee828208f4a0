using System;
using System.Globalization;
using MvvmCross.Converters;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// An image named by a view model (the bundle's image of that name) for an image view.
    /// </summary>
    public class ImageNameToUIImageConverter : MvxValueConverter<string, UIImage>
    {
        protected override UIImage Convert(string value, Type targetType, object parameter, CultureInfo culture)
            => string.IsNullOrEmpty(value) ? null : UIImage.FromBundle(value);
    }
}
