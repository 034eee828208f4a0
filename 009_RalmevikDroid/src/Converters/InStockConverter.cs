/*
 * Colors the first case-insensitive occurrence of Strings.InStock in the bound text with
 * AvailableGreen. Text without it is returned unstyled.
 */
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools;
using MvvmCross.Converters;
using MvvmCross.Plugin.Color.Platforms.Android;
using System;
using Android.Text;
using Android.Text.Style;

namespace Ralmevik.Droid.Converters
{
    public class InStockConverter : MvxValueConverter<string, SpannableString>
    {
        protected override SpannableString Convert(string value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            SpannableString spanText = new SpannableString(value);

            int index = value.IndexOf(Strings.InStock, StringComparison.InvariantCultureIgnoreCase);

            // No match leaves the text as plain spannable text.
            if (index < 0)
            {
                return spanText;
            }

            // The span covers exactly the matched phrase: a match at index 5 colors characters 5
            // up to 5 plus the phrase length.
            spanText.SetSpan(
                new ForegroundColorSpan(Colors.AvailableGreen.ToNativeColor()),
                index,
                index + Strings.InStock.Length,
                0);

            return spanText;
        }
    }
}
