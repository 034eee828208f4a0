using System;
using System.Globalization;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Converters;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    public static class SpanStylingBindings
    {
        /// <summary>The view's accessibility identifier, as a binding target.</summary>
        public static string BindAccessibilityElement(this UIView view) => nameof(UIView.AccessibilityIdentifier);

        /// <summary>The label's text; the text's spans keep the label's own style.</summary>
        public static string BindTextWithSpanStyling(this UILabel label) => nameof(UILabel.Text);

        /// <summary>The label's text, styled after the resource named (the label's own style here).</summary>
        public static string BindTextWithSpanStylingWithResources(this UILabel label, string resourceName) => nameof(UILabel.Text);

        /// <summary>Names the binding's target in binding messages; the binding itself is unchanged.</summary>
        public static MvxFluentBindingDescription<TTarget, TSource> TargetDescription<TTarget, TSource>(this MvxFluentBindingDescription<TTarget, TSource> binding, string description)
            where TTarget : class
            => binding;
    }

    /// <summary>Always the converter parameter: a fixed string whatever the bound value is.</summary>
    public class StaticStringValueConverter : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => parameter as string;
    }

    /// <summary>The content resources the product page's texts are styled by, each named by its key.</summary>
    public class ModelProvider
    {
        public static ModelProvider Instance { get; } = new ModelProvider();

        public ProductPageResources PDPResources { get; } = new ProductPageResources();

        public class ProductPageResources
        {
            public string PDP_OXS_SHIPTOHOME => nameof(PDP_OXS_SHIPTOHOME);
            public string PDP_OXS_SHIPPING_PROMPT => nameof(PDP_OXS_SHIPPING_PROMPT);
            public string PDP_OXS_FREE_AFTERPURCHASE_MEMBERSHIP => nameof(PDP_OXS_FREE_AFTERPURCHASE_MEMBERSHIP);
            public string PDP_OXS_SUBSCRIPTION => nameof(PDP_OXS_SUBSCRIPTION);
        }
    }
}
