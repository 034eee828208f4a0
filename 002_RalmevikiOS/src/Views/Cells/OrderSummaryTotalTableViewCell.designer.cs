// WARNING
//
// This file has been generated automatically by Visual Studio from the outlets and
// actions declared in your storyboard file.
// Manual changes to this file will not be maintained.
//
using Foundation;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register ("OrderSummaryTotalTableViewCell")]
    partial class OrderSummaryTotalTableViewCell
    {
        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UIStackView ABHCreditsContainer { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel ABHCreditsLabel { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel ABHCreditsTitleLabel { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UIView ContentRoot { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel EstimatedRewardsTitle { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel EstimatedRewardsValue { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UIView EstimatedRewardsWrapper { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UIStackView FreightChargesContainer { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel FreightChargesLabel { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel FreightChargesTitleLabel { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UIStackView GiftCardDiscountContainer { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel GiftCardDiscountTitle { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel GiftCardDiscountValue { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel OrderDiscountTitle { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel OrderDiscountValue { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UIStackView OrderSavingsContainer { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UIStackView PoolPerksContainer { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel PoolPerksLabel { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel PoolPerksTitleLabel { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UIStackView ProductSavingsContainer { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UIStackView PromosContainer { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel PromosLabel { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel PromosTitleLabel { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UIStackView RemainingBalanceContainer { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel RemainingBalanceTitleLabel { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel RemainingBalanceValue { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UIButton RewardInfoButton { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UIView RootView { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel SalesTaxDeliveryLabel { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel SalesTaxTitleLabel { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UIView SeperatorView { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UIStackView ShippingContainer { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UIStackView ShippingDiscountContainer { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel ShippingDiscountLabel { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel ShippingDiscountTitleLabel { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel ShippingLabel { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel ShippingTitleLabel { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UIStackView StorePickupContainer { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel StorePickupLabel { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel StorePickupTitleLabel { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel SubtotalLabel { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel SubtotalTitleLabel { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel TaxLabel { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel TotalLabel { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel TotalSavingsLabel { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel TotalSavingsTitleLabel { get; set; }


        [Outlet]
        [GeneratedCode ("iOS Designer", "1.0")]
        UIKit.UILabel TotalTitleLabel { get; set; }

        [GeneratedCode ("iOS Designer", "1.0")]
        private void ReleaseDesignerOutlets ()
        {
        }
    }
}
