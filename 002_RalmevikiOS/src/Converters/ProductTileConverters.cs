using System;
using System.Globalization;
using MvvmCross.Converters;

namespace Ralmevik.iOS.Converters
{
    /// <summary>The product tile's stock text, shown as given.</summary>
    public class ProductInStockTextConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture) => value;
    }

    /// <summary>The product tile's price: the view model's price text, already formatted.</summary>
    public class ProductDefaultPriceConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture) => value;
    }

    /// <summary>
    /// The product tile's struck-through former price; a price text carries only the current price,
    /// so there is none to strike.
    /// </summary>
    public class ProductStrikedownPriceConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture) => string.Empty;
    }

    /// <summary>The subscription note of a product tile, shown as given (empty when there is none).</summary>
    public class SubscriptionEligibilityTextConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture) => value ?? string.Empty;
    }

    /// <summary>An image address for an image loading view, which loads it itself.</summary>
    public class UrlToImage : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture) => value;
    }
}
