// What ShippingMethodsTableViewCell calls.
using System;
using System.Globalization;
using System.Linq.Expressions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Converters;
using Ralmevik.Core.ViewModels.Cells;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    public partial class ShippingMethodsTableViewCell
    {
        /// <summary>
        /// Binds the target's property to the cell view model's value through convert, then starts
        /// the next binding of the same target.
        /// </summary>
        private MvxFluentBindingDescription<TTarget> CreateInlineBinding<TTarget, TValue>(TTarget target, Expression<Func<TTarget, object>> targetProperty, Expression<Func<ShippingMethodsCellViewModel, TValue>> sourceProperty, Func<TValue, object> convert)
            where TTarget : class
        {
            var source = Expression.Lambda<Func<ShippingMethodsCellViewModel, object>>(Expression.Convert(sourceProperty.Body, typeof(object)), sourceProperty.Parameters);
            this.CreateBinding(target).For(targetProperty).To(source).WithConversion(new FuncValueConverter<TValue>(convert)).Apply();
            return this.CreateBinding(target);
        }

        /// <summary>A value turned into what the view shows by a function.</summary>
        private class FuncValueConverter<TValue> : MvxValueConverter
        {
            private readonly Func<TValue, object> _convert;

            public FuncValueConverter(Func<TValue, object> convert)
            {
                _convert = convert;
            }

            public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                var result = _convert(value is TValue typed ? typed : default);
                // Sizes are nfloat, which the binding cannot turn a number into itself.
                return targetType == typeof(nfloat) && result is IConvertible number ? (object)(nfloat)number.ToDouble(culture) : result;
            }
        }
    }

    public static class RoundedCornerViewExtensions
    {
        /// <summary>Rounds the view's bottom corners by the radius.</summary>
        public static void RoundBottom(this UIView view, int radius) => view.RoundBottomOnly(radius, null);
    }
}
