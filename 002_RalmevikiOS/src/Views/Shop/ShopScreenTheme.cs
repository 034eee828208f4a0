using System;
using MvvmCross.Converters;
using MvvmCross.Plugin.Color.Platforms.Ios;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.iOS.CustomControls;
using UIKit;

namespace Ralmevik.iOS.Views.Shop
{
    /// <summary>The app's look on the Affirm as-low-as page the product screen opens.</summary>
    public static partial class Theme
    {
        public static UIColor AffirmOptionsLowerHalfBackgroundColorValue => UIColor.White;

        public static UIColor AffirmOptionsLowerHalfPrequalifyLabelColorValue => Colors.Black.ToNativeColor();

        public static UIColor AffirmOptionsLowerHalfLearnMoreLinkColorValue => Colors.PeacockBlue.ToNativeColor();

        public static UIColor AffirmOptionsLowerHalfTermsColorValue => UIColor.Gray;

        public static UIColor AffirmOptionsModalTotalHeaderTextColorValue => Colors.Black.ToNativeColor();

        public static bool AffirmOptionsModalLogoBadgeHiddenValue => false;
    }

    /// <summary>The add-to-cart button's style: dark while Affirm is the chosen way to pay.</summary>
    public class AffirmSelectedBackgroundConverter : MvxValueConverter<bool, ButtonStyle>
    {
        protected override ButtonStyle Convert(bool value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            => value ? ButtonStyle.Dark : ButtonStyle.Red;
    }
}
