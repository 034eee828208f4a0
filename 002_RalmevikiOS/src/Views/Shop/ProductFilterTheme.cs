using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MvvmCross.Converters;
using Ralmevik.iOS.Tools.Helpers;

namespace Ralmevik.iOS.Views.Shop
{
    public static partial class Theme
    {
        /// <summary>The filter screen has no rows beyond its count row and its expandable sections.</summary>
        public static IEnumerable<ICellMapping> ProductFilterViewCellMappingValue => Enumerable.Empty<ICellMapping>();
    }

    /// <summary>The filter's reset button shows while there is a reset title.</summary>
    public class ShowResetButtonValueConverter : MvxValueConverter<string, bool>
    {
        protected override bool Convert(string value, Type targetType, object parameter, CultureInfo culture) => !string.IsNullOrEmpty(value);
    }
}
