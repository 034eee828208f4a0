using Foundation;

namespace Ralmevik.iOS.Views.Cells
{
    partial class CreditsTableViewCell
    {
        [Outlet]
        UIKit.UIButton ABHGiftCardsTitle { get; set; }

        [Outlet]
        UIKit.UIStackView ABHVisibilityStackView { get; set; }

        [Outlet]
        UIKit.UILabel CreditTitle { get; set; }

        [Outlet]
        UIKit.UILabel ExpireDate { get; set; }

        [Outlet]
        Ralmevik.iOS.CustomControls.RoundedCornerButton RedeemButton { get; set; }

        [Outlet]
        UIKit.UILabel RewardDollars { get; set; }

        [Outlet]
        UIKit.UILabel RewardsExpiringLabel { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (ABHGiftCardsTitle != null) {
                ABHGiftCardsTitle.Dispose();
                ABHGiftCardsTitle = null;
            }

            if (ABHVisibilityStackView != null) {
                ABHVisibilityStackView.Dispose();
                ABHVisibilityStackView = null;
            }

            if (CreditTitle != null) {
                CreditTitle.Dispose();
                CreditTitle = null;
            }

            if (ExpireDate != null) {
                ExpireDate.Dispose();
                ExpireDate = null;
            }

            if (RedeemButton != null) {
                RedeemButton.Dispose();
                RedeemButton = null;
            }

            if (RewardDollars != null) {
                RewardDollars.Dispose();
                RewardDollars = null;
            }

            if (RewardsExpiringLabel != null) {
                RewardsExpiringLabel.Dispose();
                RewardsExpiringLabel = null;
            }
        }
    }
}
