using System;
using System.Globalization;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.Converters;
using MvvmCross.Platforms.Ios.Binding;
using Ralmevik.Core.ViewModels.Cells;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>
    /// A converter made from a function of the bound value.
    /// </summary>
    public class CellValueConverter : IMvxValueConverter
    {
        private readonly Func<object, object> _convert;

        public CellValueConverter(Func<object, object> convert) => _convert = convert;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => _convert(value);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => MvxBindingConstant.UnsetValue;
    }

    /// <summary>
    /// The checkout cells' converters. A visibility converter reads the whole cell view model and
    /// tells whether the view shows; a price converter writes an amount as dollars (a text the
    /// view model already wrote passes as it is).
    /// </summary>
    public static class Converters
    {
        private static IMvxValueConverter Visible(Func<OrderSummaryTotalCellViewModel, bool> visible)
            => new CellValueConverter(value => value is OrderSummaryTotalCellViewModel vm && visible(vm));

        private static bool IsAmount(string text) => !string.IsNullOrEmpty(text);

        private static object Price(object value, string zeroText)
        {
            if (value is string text)
                return zeroText != null && (text == "$0.00" || text == "$0") ? zeroText : text;
            if (value is double amount)
                return amount == 0 && zeroText != null ? zeroText : "$" + amount.ToString("F");
            return value?.ToString();
        }

        /// <summary>The separator above the footer text shows under every totals cell.</summary>
        public static readonly IMvxValueConverter HalfSpaceFooterTextVisibility = Visible(vm => true);
        public static readonly IMvxValueConverter CheckoutOrderSummaryOrderSavingsVisibility = Visible(vm => vm.OrderDiscountVisible);
        public static readonly IMvxValueConverter CheckoutOrderSummaryEstimatedRewardsVisibility = Visible(vm => vm.ShowEstimatedRewards);
        public static readonly IMvxValueConverter CheckoutOrderSummaryGiftCardTotalVisibility = Visible(vm => vm.GiftCardDiscountVisible);
        public static readonly IMvxValueConverter PaymentOrderProductSavingsVisibility = Visible(vm => vm.ProductSavingsVisible);
        public static readonly IMvxValueConverter PaymentOrderReductionVisibility = Visible(vm => vm.ShippingDiscountVisible);
        public static readonly IMvxValueConverter IsDeliveryAvailable = Visible(vm => IsAmount(vm.Shipping));
        public static readonly IMvxValueConverter ZeroToVisible = Visible(vm => true);

        // This version's totals hold no credits, freight, remaining balance, perks, promo or store
        // pickup amounts of their own, so those lines stay hidden.
        public static readonly IMvxValueConverter AbhCreditsVisibility = Visible(vm => false);
        public static readonly IMvxValueConverter IsFreightChargesAvailable = Visible(vm => false);
        public static readonly IMvxValueConverter MoneCardApplyTotalVisibility = Visible(vm => false);
        public static readonly IMvxValueConverter CheckoutOrderSummaryPoolPerksVisibility = Visible(vm => false);
        public static readonly IMvxValueConverter CheckoutOrderSummaryPromosVisibility = Visible(vm => false);
        public static readonly IMvxValueConverter PaymentOrderStorePickupVisibility = Visible(vm => false);

        public static readonly IMvxValueConverter PriceConverter = new CellValueConverter(value => Price(value, null));

        /// <summary>A zero amount reads "FREE".</summary>
        public static readonly IMvxValueConverter ZeroFreeTextPrice = new CellValueConverter(value => Price(value, "FREE"));

        /// <summary>The text as it is.</summary>
        public static readonly IMvxValueConverter Zero = new CellValueConverter(value => value);
    }

    /// <summary>
    /// The checkout cells' binding helpers: a view shown by a visibility converter of the whole
    /// cell view model, a label's or text view's text through a converter, a button's command.
    /// </summary>
    public static class TraditionalBindingExtensions
    {
        public static void BindVisibilityTraditional<TOwner, TSource>(this MvxFluentBindingDescriptionSet<TOwner, TSource> set, UIView view, IMvxValueConverter converter)
            where TOwner : class, IMvxBindingContextOwner
            => set.Bind(view).For(v => v.BindVisible()).To(".").WithConversion(converter);

        public static void BindTextTraditional<TOwner, TSource>(this MvxFluentBindingDescriptionSet<TOwner, TSource> set, UILabel label, IMvxValueConverter converter, Expression<Func<TSource, object>> source)
            where TOwner : class, IMvxBindingContextOwner
            => set.Bind(label).For(v => v.Text).To(source).WithConversion(converter);

        /// <summary>The HTML text shows as plain text (tags dropped, line breaks kept), read-only.</summary>
        public static void BindEditableHtmlTextTraditional<TOwner, TSource>(this MvxFluentBindingDescriptionSet<TOwner, TSource> set, UITextView textView, IMvxValueConverter converter, Expression<Func<TSource, object>> source)
            where TOwner : class, IMvxBindingContextOwner
        {
            textView.Editable = false;
            set.Bind(textView).For(v => v.Text).To(source).WithConversion(new CellValueConverter(value =>
            {
                var text = converter.Convert(value, typeof(string), null, CultureInfo.CurrentUICulture) as string;
                return text == null ? null : Regex.Replace(Regex.Replace(text, "<br\\s*/?>|</p>", "\n", RegexOptions.IgnoreCase), "<[^>]+>", string.Empty);
            }));
        }

        public static void BindCommand<TOwner, TSource>(this MvxFluentBindingDescriptionSet<TOwner, TSource> set, UIButton button, Expression<Func<TSource, object>> command)
            where TOwner : class, IMvxBindingContextOwner
            => set.Bind(button).To(command);
    }

    /// <summary>
    /// Corner masks grown and shrunk a corner at a time, and a view brought above its siblings.
    /// </summary>
    public static class CornerMaskExtensions
    {
        public static CoreAnimation.CACornerMask Add(this CoreAnimation.CACornerMask corners, CoreAnimation.CACornerMask corner) => corners | corner;

        public static CoreAnimation.CACornerMask Remove(this CoreAnimation.CACornerMask corners, CoreAnimation.CACornerMask corner) => corners & ~corner;

        public static void BringToFront(this UIView view) => view.Superview?.BringSubviewToFront(view);
    }
}
