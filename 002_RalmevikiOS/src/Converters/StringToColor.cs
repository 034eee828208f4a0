using Ralmevik.iOS.Tools;
using MvvmCross.Converters;
using UIKit;

namespace Ralmevik.iOS.Converters
{
    /// <summary>A colour written as "#RRGGBB" (or "#AARRGGBB") as the colour itself.</summary>
    public class StringToColor : MvxValueConverter<string, UIColor>
    {
        protected override UIColor Convert(string value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => ColorFormatter.HexToColor(value);
    }
}
