// What GiftCardDetailTableViewCell calls.
using System;
using System.Globalization;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Converters;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>Text of the app's string resources looked up by key, and bindings that fall back to it.</summary>
    public static class LocalizationBindingExtensions
    {
        /// <summary>The translated text of a key (the key itself when there is none).</summary>
        public static string GetLocalizedString(this UIView view, string key)
            => Ralmevik.Core.Tools.Strings.ResourceManager.GetString(key, Ralmevik.Core.Tools.Strings.Culture) ?? key;

        /// <summary>Shows the given text while the bound value is missing.</summary>
        public static MvxFluentBindingDescription<TTarget, TSource> WithGetLocalizationFallback<TTarget, TSource>(this MvxFluentBindingDescription<TTarget, TSource> description, string fallback)
            where TTarget : class
            => description.WithFallback(fallback);
    }

    /// <summary>A gift card's expiry date as month and year (12/2027); text that is no date shows as it is.</summary>
    public class GiftCardExpirationDateConverter : MvxValueConverter<string, string>
    {
        protected override string Convert(string value, Type targetType, object parameter, CultureInfo culture)
            => DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date.ToString("MM/yyyy", CultureInfo.InvariantCulture) : value;
    }
}

namespace Ralmevik.iOS.Views.Cells
{
    /// <summary>Text keys of the cells (translated through Core's string resources).</summary>
    public static partial class Resources
    {
        public static class MyCartTermsCellResources
        {
            public const string RemoveTitle = "Remove";
        }
    }
}
