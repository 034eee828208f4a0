/*
 * Maps a checked flag to a drawable resource name: false gives the gray check and true gives the
 * green one. The returned string is the lowercase resource name.
 */
using Ralmevik.Core.Tools.Enums;
using MvvmCross.Converters;
using Newtonsoft.Json;
using System;

namespace Ralmevik.Droid.Converters
{
    public class BoolToCheckmarkDrawableNameConverter : MvxValueConverter<bool, string>
    {
        protected override string Convert(bool value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == false)
                return "ic_graycheck".ToLower();
            return "ic_greencheck".ToLower();
        }
    }
}
