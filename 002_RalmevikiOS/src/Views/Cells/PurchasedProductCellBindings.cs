using System;
using System.Globalization;
using MvvmCross.Converters;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.Views.Cells;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// Visibility binding targets of a view wrapped by Binding(), as the purchased product tile names them.
    /// </summary>
    public static class PurchasedProductCellBindings
    {
        public static string BindVisibility(this ViewConversionTarget target) => nameof(ViewConversionTarget.Visible);

        public static string BindVisibilityWithConversion(this ViewConversionTarget target, IMvxValueConverter converter)
        {
            target.Conversion = value => converter.Convert(value, typeof(bool), null, CultureInfo.CurrentUICulture);
            return nameof(ViewConversionTarget.Visible);
        }
    }
}

namespace Ralmevik.iOS.Converters
{
    /// <summary>The second add-to-cart button of a purchased products page shows only when the page holds a second product.</summary>
    public class OrderPreviouslyPurchasedProductsAddToCartConverter : MvxValueConverter<PurchasedProductCellViewModel, bool>
    {
        protected override bool Convert(PurchasedProductCellViewModel value, Type targetType, object parameter, CultureInfo culture)
            => value != null && !value.HideSecondProduct;
    }

    /// <summary>The fulfil state (true or false) as whether the add-to-cart button is enabled.</summary>
    public class FulfillSwitchConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is bool enabled && enabled;
    }

    /// <summary>The negation of a bound bool.</summary>
    public class MvxInvertedValueConverter : MvxValueConverter<bool, bool>
    {
        protected override bool Convert(bool value, Type targetType, object parameter, CultureInfo culture) => !value;
    }
}
