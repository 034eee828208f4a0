/*
 * Account summary header cell. Setup gives the controls fixed fonts, colors and a corner radius.
 * ApplyBindings then fills the name, expiry text and rewards balance from
 * AccountDetailHeaderViewModel, turning color strings into UIColor through
 * StringToUIColorValueConverter. One HeaderTextColor value recolors all three labels together, and
 * one BackGroundColor value colors both stack views. After the binding set is applied, the perks
 * button gets a gradient rendered into its background image, sized from the button's bounds at
 * that moment.
 */
using System;
using Foundation;
using CoreAnimation;
using CoreGraphics;
using Ralmevik.DTO.Constants;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.ViewModel.Account;
using Ralmevik.iOS.Utilities;
using UIKit;
using MvvmCross.Binding.BindingContext;

namespace Ralmevik.iOS.Views.Cells
{
    [Register("AccountDetailHeaderTableViewCell")]
    public class AccountDetailHeaderTableViewCell : BaseTableViewCell
    {
        static AccountDetailHeaderTableViewCell()
        {
        }

        protected override void Setup()
        {
            base.Setup();

            // The ViewMyPerkButton title is a fixed, upper-cased, underlined attributed string in
            // claret red built from LabelConstants.CustomerIDLabel. No binding touches it, so it
            // does not change with the view model.
            NSAttributedString newLabel = new NSMutableAttributedString(LabelConstants.CustomerIDLabel.ToUpper(), foregroundColor: ColorConstants.ClaretRed, font: MetaConstants.MetropolisMedium12, underlineStyle: NSUnderlineStyle.Single);
            ViewMyPerkButton.SetAttributedTitle(newLabel, UIControlState.Normal);

            UseMyPerksButton.Font = MetaConstants.MetropolisMedium14;
            UseMyPerksButton.SetTitleColor(ColorConstants.White, UIControlState.Normal);
            UseMyPerksButton.SetTitle(LabelConstants.UseMyPerks, UIControlState.Normal);
            // ClipsToBounds makes the 5-point radius clip the button's content, including the
            // gradient background image set later in ApplyBindings.
            UseMyPerksButton.Layer.CornerRadius = 5;
            UseMyPerksButton.ClipsToBounds = true;

            Name.Font = MetaConstants.MetropolisMedium14;

            ExpirationInfo.Font = MetaConstants.MetropolisRegular12;

            RewardsBalance.Font = MetaConstants.MetropolisBold;
        }

        protected override void ApplyBindings()
        {
            base.ApplyBindings();

            var set = CreateBindingSet<AccountDetailHeaderTableViewCell, AccountDetailHeaderViewModel>();
            set.Bind(Name).For(v => v.Text).To(vm => vm.FullName);
            // The converter's attributed output is assigned to AttributedText here, as in the other
            // cells.
            set.Bind(ExpirationInfo).For(v => v.AttributedText).To(vm => vm.ExpirationInfo).WithConversion(MutableAttributeHtmlStringValueConverter.Instance);
            set.Bind(RewardsBalance).For(v => v.Text).To(vm => vm.RewardsAvailable);
            // Both stack views read the same BackGroundColor string, so they always show one
            // shared color.
            set.Bind(RewardsStackView).For(v => v.BackgroundColor).To(vm => vm.BackGroundColor).WithConversion(StringToUIColorValueConverter.Instance);
            set.Bind(ButtonsStackView).For(v => v.BackgroundColor).To(vm => vm.BackGroundColor).WithConversion(StringToUIColorValueConverter.Instance);
            // HeaderTextColor drives the text color of RewardsBalance, Name and ExpirationInfo, so
            // one view model value recolors the whole header.
            set.Bind(RewardsBalance).For(v => v.TextColor).To(vm => vm.HeaderTextColor).WithConversion(StringToUIColorValueConverter.Instance);
            set.Bind(Name).For(v => v.TextColor).To(vm => vm.HeaderTextColor).WithConversion(StringToUIColorValueConverter.Instance);
            set.Bind(ExpirationInfo).For(v => v.TextColor).To(vm => vm.HeaderTextColor).WithConversion(StringToUIColorValueConverter.Instance);
            set.Apply();

            // The gradient image is sized from the button's bounds when this line runs. Nothing
            // redraws it later, so it does not follow later size changes of the button.
            ApplyGradientToButton(UseMyPerksButton, ColorConstants.TopUseMyPerkButtonGradient.ToNativeColor(), ColorConstants.BottomUseMyPerkButtonGradient.ToNativeColor());
        }
        /// <summary>
        /// Draws a two-color gradient into an image the size of the button and sets it as the
        /// normal-state background image. With CAGradientLayer's default direction, colorTop sits
        /// at the top edge and colorBottom at the bottom edge.
        /// </summary>
        private void ApplyGradientToButton(UIButton button, UIColor colorTop, UIColor colorBottom)
        {
            // Clears any gradient sublayers of the button, keeping the ones the system added; this
            // must happen before the new image is set.
            foreach (CALayer layer in button.Layer.Sublayers ?? new CALayer[0])
            {
                // Only CAGradientLayer sublayers are removed; any other sublayer type stays in
                // place.
                if (layer is CAGradientLayer)
                    layer.RemoveFromSuperLayer();
            }

            CAGradientLayer gradient = new CAGradientLayer();
            gradient.Colors = new CGColor[] { colorTop.CGColor, colorBottom.CGColor };
            // The layer's frame is the button's bounds, so the gradient fills the same rectangle
            // the renderer's image covers.
            gradient.Frame = button.Bounds;

            UIGraphicsImageRenderer renderer = new UIGraphicsImageRenderer(button.Bounds.Size);
            // The gradient layer is never added to the view hierarchy. It is only drawn into the
            // renderer's context, so the button ends up with a flat image.
            UIImage gradientImage = renderer.CreateImage((context) =>
            {
                gradient.RenderInContext(context.CGContext);
            });

            button.SetBackgroundImage(gradientImage, UIControlState.Normal);
            button.ClipsToBounds = true;
        }

        [Outlet]
        UIStackView ButtonsStackView { get; set; }

        [Outlet]
        UILabel ExpirationInfo { get; set; }

        [Outlet]
        UILabel Name { get; set; }

        [Outlet]
        UILabel RewardsBalance { get; set; }

        [Outlet]
        UIStackView RewardsStackView { get; set; }

        [Outlet]
        RoundedCornerButton UseMyPerksButton { get; set; }

        [Outlet]
        UIButton ViewMyPerkButton { get; set; }

        /// <summary>
        /// Each outlet is disposed only if it is still set, then cleared, so a second call disposes
        /// nothing.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (ButtonsStackView != null)
            {
                ButtonsStackView.Dispose();
                ButtonsStackView = null;
            }

            if (ExpirationInfo != null)
            {
                ExpirationInfo.Dispose();
                ExpirationInfo = null;
            }

            if (Name != null)
            {
                Name.Dispose();
                Name = null;
            }

            if (RewardsBalance != null)
            {
                RewardsBalance.Dispose();
                RewardsBalance = null;
            }

            if (RewardsStackView != null)
            {
                RewardsStackView.Dispose();
                RewardsStackView = null;
            }

            if (UseMyPerksButton != null)
            {
                UseMyPerksButton.Dispose();
                UseMyPerksButton = null;
            }

            if (ViewMyPerkButton != null)
            {
                ViewMyPerkButton.Dispose();
                ViewMyPerkButton = null;
            }
        }
    }
}
