using System;
using System.Globalization;
using MvvmCross.Converters;

namespace Ralmevik.iOS.Converters
{
    /// <summary>
    /// For a Hidden binding: true (available) shows the view, false hides it.
    /// </summary>
    public class BoolToVisibilityValueConverter : MvxValueConverter<bool, bool>
    {
        protected override bool Convert(bool value, Type targetType, object parameter, CultureInfo culture) => !value;
    }

    /// <summary>
    /// A text for a title: an empty text leaves the title as it is.
    /// </summary>
    public class StringForValueConverter : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => string.IsNullOrEmpty(value as string) ? MvxBindingConstant.DoNothing : value;
    }

    /// <summary>
    /// The Affirm eligibility image: the Affirm logo while there is a monthly payment to show.
    /// </summary>
    public class AffirmUIImageValueConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
            => string.IsNullOrEmpty(value) ? null : "AffirmLogo";
    }

    /// <summary>
    /// Whether the Affirm helper is enabled: only while Affirm is available.
    /// </summary>
    public class SetIsEnabledValueConverter : MvxValueConverter<bool, bool>
    {
        protected override bool Convert(bool value, Type targetType, object parameter, CultureInfo culture) => value;
    }
}
