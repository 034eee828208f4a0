/*
 * Shows a profile credit-balance row bound to ProfilePaymentOptionsCreditDataModel. The balance
 * text and the expiration date come from its ProfilePaymentOptions, and ShowRewardDollars shows or
 * hides the reward caption, the expiry caption and the date. RedeemButton runs RedemptionCommand,
 * and ShowAxleBoltHoleGiftCardButton controls the gift-card title and its stack.
 */
using CoreGraphics;
using FFImageLoading.Cirrious;
using FFImageLoading.Helpers;
using Foundation;
using Ralmevik.Common;
using Ralmevik.Core.Services;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.DataSource;
using Ralmevik.iOS.Helpers;
using Ralmevik.iOS.View.Base;
using Ralmevik.SAL.Services;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Binding.BindingContext;
using UIKit;
using Ralmevik.iOS.Filters;
using MvvmCross.Commands;
using CartPaymentViewModel = Ralmevik.iOS.View.CartPaymentView.ViewModel;
using static Ralmevik.SAL.Services.APIConnection;
using Ralmevik.SAL.Entities.Cart;

namespace Ralmevik.iOS.Views.Cells
{
    [Foundation.Register("CreditsTableViewCell")]
    public partial class CreditsTableViewCell : BaseTableViewCell
    {
        protected override void ApplyBindings()
        {
            var set = this.CreateBindingSet<CreditsTableViewCell, ProfilePaymentOptionsDataModel.ProfilePaymentOptionsCreditDataModel>();

            // No target property is named, so MvvmCross uses the label's default binding target,
            // its text.
            set.Bind(CreditTitle).To(vm => vm.ProfilePaymentOptions.FormattedCreditBalance);
            set.Bind(RewardDollars).For("Visibility").To(vm => vm.ShowRewardDollars).WithConversion(new BoolToVisibilityConverter());

            // The reward and expiry captions are constants, bound only when their localized keys
            // exist; a missing key leaves that label's text untouched.
            if (LocalizedText.TryGetValue("MyRewardsDollars", out var myRewardsDollarsLocalized))
                set.Bind(RewardDollars).ToConstant(myRewardsDollarsLocalized);

            if (LocalizedText.TryGetValue("Expires", out var expiresLocalized))
                set.Bind(RewardsExpiringLabel).ToConstant(expiresLocalized);

                // These bindings run whatever the Expires lookup returned, because only the
                // constant binding above depends on it.
                set.Bind(RedeemButton).To(vm => vm.RedemptionCommand);
                set.Bind(ExpireDate).For(view => view.Text).To(vm => vm.ProfilePaymentOptions.FormattedCreditExpiration);
                set.Bind(RewardsExpiringLabel).For("Visibility").To(vm => vm.ShowRewardDollars).WithConversion(new BoolToVisibilityConverter());
                set.Bind(ExpireDate).For("Visibility").To(vm => vm.ShowRewardDollars).WithConversion(new BoolToVisibilityConverter());

                // The flag passes through InverseBoolConverter before it reaches Hidden, so the
                // title and the stack view both take their Hidden state from that converted value.
                set.Bind(ABHGiftCardsTitle).For(view => view.Hidden).To(vm => vm.ShowAxleBoltHoleGiftCardButton).WithConversion(new InverseBoolConverter());
                set.Bind(ABHVisibilityStackView).For(view => view.Hidden).To(vm => vm.ShowAxleBoltHoleGiftCardButton).WithConversion(new InverseBoolConverter());

                set.Apply();

        }
    }
}
