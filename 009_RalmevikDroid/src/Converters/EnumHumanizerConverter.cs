/*
 * Turns any enum value into readable text through Humanizer's Humanize extension, for example
 * NotStarted to "Not started".
 */
using Humanizer;
using Java.Util.Concurrent;
using MvvmCross.Converters;
using System;

namespace Ralmevik.Droid.Converters
{
    public class EnumHumanizerConverter : MvxValueConverter<Enum, string>
    {
        public const string Name = "EnumHumanizer";

        protected override string Convert(Enum value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value.Humanize();
        }
    }
}
