/*
 * Lays out the order total breakdown, showing or hiding each charge, discount and credit row
 * through converters and filling its price labels from the total cell view model. RoundBottom,
 * bound by name once a data context arrives, adjusts which corners of RootView are rounded. All
 * other bindings go into one set that takes effect only when Apply runs at the end of
 * ApplyBindings. Several labels share one source value, and which of them the user sees depends on
 * the visibility bindings of their containers.
 */
using Foundation;
using Ralmevik.Core.Extensions;
using Ralmevik.Core.ViewModels;
using Ralmevik.iOS.Infrastructure;
using Ralmevik.iOS.View.Base;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using UIKit;
using OrderCalculationViewModel = Ralmevik.Core.ViewModels.Cells.OrderSummaryTotalCellViewModel;

namespace Ralmevik.iOS.Views.Cells;

public partial class OrderSummaryTotalTableViewCell : BaseTableViewCell
{
    /// <summary>
    /// Write-only. A value of 1 rounds the two top corners, 2 rounds all four, and any other value
    /// clears all four. It starts from the layer's current mask, so case 1 leaves the bottom
    /// corners as the previous value set them: 2 followed by 1 keeps all four rounded.
    /// </summary>
    public int RoundBottom
    {
        set {
            var corners = RootView.Layer.MaskedCorners;

            switch (value)
            {
                case 1:
                    corners = corners.Add(CoreAnimation.CACornerMask.MinXMinYCorner);
                    corners = corners.Add(CoreAnimation.CACornerMask.MaxXMinYCorner);
                    break;
                case 2:
                    corners = corners.Add(CoreAnimation.CACornerMask.MinXMinYCorner);
                    corners = corners.Add(CoreAnimation.CACornerMask.MaxXMinYCorner);
                    corners = corners.Add(CoreAnimation.CACornerMask.MinXMaxYCorner);
                    corners = corners.Add(CoreAnimation.CACornerMask.MaxXMaxYCorner);
                    break;
                default:
                    corners = corners.Remove(CoreAnimation.CACornerMask.MinXMinYCorner);
                    corners = corners.Remove(CoreAnimation.CACornerMask.MaxXMinYCorner);
                    corners = corners.Remove(CoreAnimation.CACornerMask.MinXMaxYCorner);
                    corners = corners.Remove(CoreAnimation.CACornerMask.MaxXMaxYCorner);
                    break;
            }

            // The mask is a value copied out of the layer, so nothing changes until it is assigned
            // back. It only affects drawing where the layer has a corner radius.
            RootView.Layer.MaskedCorners = corners;
            RootView.BringToFront();
        }
    }

    protected override void Setup()
    {
        base.Setup();

        // DelayBind defers this until the cell has a data context. The target is given as the
        // property's name in a string, so renaming RoundBottom breaks the binding without a
        // compile error.
        this.DelayBind(() =>
        {
            this.CreateBinding(this).For("RoundBottom").To((OrderCalculationViewModel vm) => vm.RoundBottom).Apply();
        });
    }

    protected override void ApplyBindings()
    {
        base.ApplyBindings();

        var productViewModelSet = this.CreateBindingSet<OrderSummaryTotalTableViewCell, OrderCalculationViewModel>();
        // Each converter decides its row's visibility from the view model; rows not bound here
        // keep their designer visibility.
        productViewModelSet.BindVisibilityTraditional(SeperatorView, Converters.HalfSpaceFooterTextVisibility);
        productViewModelSet.BindVisibilityTraditional(OrderSavingsContainer, Converters.CheckoutOrderSummaryOrderSavingsVisibility);
        productViewModelSet.BindVisibilityTraditional(EstimatedRewardsWrapper, Converters.CheckoutOrderSummaryEstimatedRewardsVisibility);
        productViewModelSet.BindVisibilityTraditional(ABHCreditsContainer, Converters.AbhCreditsVisibility);
        productViewModelSet.BindVisibilityTraditional(FreightChargesContainer, Converters.IsFreightChargesAvailable);
        productViewModelSet.BindVisibilityTraditional(GiftCardDiscountContainer, Converters.CheckoutOrderSummaryGiftCardTotalVisibility);
        productViewModelSet.BindVisibilityTraditional(RemainingBalanceContainer, Converters.MoneCardApplyTotalVisibility);
        productViewModelSet.BindVisibilityTraditional(PoolPerksContainer, Converters.CheckoutOrderSummaryPoolPerksVisibility);
        productViewModelSet.BindVisibilityTraditional(PromosContainer, Converters.CheckoutOrderSummaryPromosVisibility);
        productViewModelSet.BindVisibilityTraditional(ProductSavingsContainer, Converters.PaymentOrderProductSavingsVisibility);
        productViewModelSet.BindVisibilityTraditional(ShippingContainer, Converters.IsDeliveryAvailable);
        productViewModelSet.BindVisibilityTraditional(StorePickupContainer, Converters.PaymentOrderStorePickupVisibility);
        productViewModelSet.BindVisibilityTraditional(ShippingDiscountContainer, Converters.PaymentOrderReductionVisibility);
        // These three title labels use ZeroToVisible and, unlike the text bindings below, name no
        // source property.
        productViewModelSet.BindVisibilityTraditional(SalesTaxTitleLabel, Converters.ZeroToVisible);
        productViewModelSet.BindVisibilityTraditional(ShippingTitleLabel, Converters.ZeroToVisible);
        productViewModelSet.BindVisibilityTraditional(StorePickupTitleLabel, Converters.ZeroToVisible);

        productViewModelSet.BindTextTraditional(SubtotalLabel, Converters.PriceConverter, x => x.SubTotal);
        productViewModelSet.BindTextTraditional(TaxLabel, Converters.PriceConverter, x => x.SalesTax);
        // Shipping feeds ShippingLabel, StorePickupLabel and FreightChargesLabel alike; the
        // container visibility bindings above decide which row is shown.
        productViewModelSet.BindTextTraditional(ShippingLabel, Converters.PriceConverter, x => x.Shipping);
        productViewModelSet.BindTextTraditional(StorePickupLabel, Converters.PriceConverter, x => x.Shipping);
        productViewModelSet.BindTextTraditional(FreightChargesLabel, Converters.PriceConverter, x => x.Shipping);
        productViewModelSet.BindTextTraditional(TotalLabel, Converters.PriceConverter, x => x.Total);
        // OrderSavings, ShippingDiscount, GiftCardDiscount and Total each feed two labels below,
        // so changing one source property changes both rows.
        productViewModelSet.BindTextTraditional(OrderDiscountValue, Converters.PriceConverter, x => x.OrderSavings);
        productViewModelSet.BindTextTraditional(TotalSavingsLabel, Converters.PriceConverter, x => x.ProductSavings);
        productViewModelSet.BindTextTraditional(PromosLabel, Converters.PriceConverter, x => x.ShippingDiscount);
        productViewModelSet.BindTextTraditional(ShippingDiscountLabel, Converters.PriceConverter, x => x.ShippingDiscount);
        productViewModelSet.BindTextTraditional(PoolPerksLabel, Converters.PriceConverter, x => x.OrderSavings);
        productViewModelSet.BindTextTraditional(ABHCreditsLabel, Converters.PriceConverter, x => x.GiftCardDiscount);
        productViewModelSet.BindTextTraditional(GiftCardDiscountValue, Converters.PriceConverter, x => x.GiftCardDiscount);
        productViewModelSet.BindTextTraditional(EstimatedRewardsValue, Converters.PriceConverter, x => x.EstimatedRewardsValue);
        productViewModelSet.BindTextTraditional(RemainingBalanceValue, Converters.PriceConverter, x => x.Total);

        // Sales tax appears twice: TaxLabel formats it with PriceConverter, while this label uses
        // ZeroFreeTextPrice.
        productViewModelSet.BindTextTraditional(SalesTaxDeliveryLabel, Converters.ZeroFreeTextPrice, x => x.SalesTax);

        productViewModelSet.BindCommand(this.RewardInfoButton, x => x.RewardInfoCommand);


        // Until this call none of the set's bindings, including the reward-info command, are
        // active.
        productViewModelSet.Apply();
    }
}
