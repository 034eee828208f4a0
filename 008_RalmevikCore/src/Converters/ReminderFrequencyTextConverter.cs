using System;
using System.Globalization;
using Humanizer;
using MvvmCross.Converters;
using Ralmevik.Core.Tools.Enums;

namespace Ralmevik.Core.Converters
{
    /// <summary>
    /// Shows a reminder frequency as the frequency picker lists it (its Description, "Every 2 Weeks").
    /// </summary>
    public class ReminderFrequencyTextConverter : MvxValueConverter<ReminderFrequency, string>
    {
        protected override string Convert(ReminderFrequency value, Type targetType, object parameter, CultureInfo culture) => value.Humanize();
    }
}
