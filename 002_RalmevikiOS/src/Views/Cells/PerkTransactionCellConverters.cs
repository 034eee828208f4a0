using System;
using System.Globalization;
using MvvmCross.Converters;
using MvvmCross.Plugin.Color.Platforms.Ios;

// The converters and style colours the perk transaction row names under Core.Managers,
// and the colour helper it draws them with.
namespace Ralmevik.Core.Managers.Converter
{
    public static partial class LTSConverterManager
    {
        /// <summary>A missing value is shown as an empty text.</summary>
        public static readonly IMvxValueConverter NullableValueConverter = new NullableValueToTextConverter();

        /// <summary>The text in capitals.</summary>
        public static readonly IMvxValueConverter UpperCaseText = new UpperCaseTextConverter();

        private class NullableValueToTextConverter : MvxValueConverter
        {
            public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
                => value?.ToString() ?? string.Empty;
        }

        private class UpperCaseTextConverter : MvxValueConverter<string, string>
        {
            protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
                => value?.ToUpper(culture);
        }
    }
}

namespace Ralmevik.Core.Managers.Style
{
    public static partial class LTSStyleManager
    {
        public static System.Drawing.Color Error => Ralmevik.Core.Tools.Constants.Colors.StatusRed;
        public static System.Drawing.Color TextPrimary => Ralmevik.Core.Tools.Constants.Colors.Black;
    }
}

// Under the cells' Resources class, where the row names it as Resources.iOS.Utils.
namespace Ralmevik.iOS.Views.Cells
{
    public static partial class Resources
    {
        public static class iOS
        {
            public static class Utils
            {
                public static class UIColorHelper
                {
                    public static UIKit.UIColor ToUIColor(System.Drawing.Color color) => color.ToNativeColor();
                }
            }
        }
    }
}
