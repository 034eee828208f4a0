/*
 * Colors the first case-insensitive occurrence of Strings.Today in the bound text with
 * AvailableGreen. Text without that word is returned unstyled.
 */
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools;
using MvvmCross.Converters;
using MvvmCross.Plugin.Color.Platforms.Android;
using System;

namespace Ralmevik.Droid.Converters
{
    public class PickUpWhenConverter : MvxValueConverter<string, SpannableString>
    {
        protected override SpannableString Convert(string value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            SpannableString spanText = new SpannableString(value);

            int index = value.IndexOf(Strings.Today, StringComparison.InvariantCultureIgnoreCase);

            if (index < 0)
            {
                return spanText;
            }

            // The span starts at the match and spans Strings.Today's length; only the first
            // occurrence is colored.
            spanText.SetSpan(
                new ForegroundColorSpan(Colors.AvailableGreen.ToNativeColor()),
                index,
                index + Strings.Today.Length,
                0);

            return spanText;
        }
    }
}
