using System;
using System.Globalization;
using MvvmCross.Converters;

namespace Ralmevik.iOS.ValueConverters
{
    /// <summary>
    /// Shows a text as the input type given as the parameter asks: with its first letter a capital
    /// for CapitalizeFirstLetter, as it is otherwise. Registered by its name, "TextInputType".
    /// </summary>
    public class TextInputType : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            if (string.IsNullOrEmpty(value) || !(parameter is Ralmevik.Core.Tools.Enums.TextInputType type) || type != Ralmevik.Core.Tools.Enums.TextInputType.CapitalizeFirstLetter)
                return value;
            return char.ToUpper(value[0], culture) + value.Substring(1);
        }
    }
}
