using System;
using System.Globalization;
using MvvmCross.Converters;

namespace Ralmevik.iOS.Converters
{
    /// <summary>A text with every word starting with a capital ("3 reviews" as "3 Reviews").</summary>
    public class CapitaliseAllWordsConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
            => value == null ? null : CultureInfo.InvariantCulture.TextInfo.ToTitleCase(value);
    }
}
