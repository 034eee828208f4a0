using System;
using System.Globalization;
using MvvmCross.Converters;
using MvvmCross.Plugin.Color.Platforms.Ios;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// A cell model's colour as the view's colour; an empty colour leaves the view's own.
    /// </summary>
    public class BackgroundColorTypeConverter : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            value is System.Drawing.Color color && !color.IsEmpty ? color.ToNativeColor() : MvxBindingConstant.DoNothing;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => MvxBindingConstant.DoNothing;
    }

    /// <summary>
    /// A flag that, when true, hides the view it is bound to.
    /// </summary>
    public class BoolToHiddenConverter : MvxValueConverter<bool, bool>
    {
        protected override bool Convert(bool value, Type targetType, object parameter, CultureInfo culture) => value;
    }
}
