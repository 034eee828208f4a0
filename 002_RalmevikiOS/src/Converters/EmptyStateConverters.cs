using System;
using System.Globalization;
using MvvmCross.Converters;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>Whether a view showing a text hides: hidden while the text is empty.</summary>
    public class StringToVisibilityConvertor : MvxValueConverter<string, bool>
    {
        protected override bool Convert(string value, Type targetType, object parameter, CultureInfo culture)
            => string.IsNullOrEmpty(value);
    }

    /// <summary>An image name to the bundled image of that name.</summary>
    public class StringToImageConvertor : MvxValueConverter<string, UIImage>
    {
        protected override UIImage Convert(string value, Type targetType, object parameter, CultureInfo culture)
            => UIImage.FromBundle(value);
    }
}
