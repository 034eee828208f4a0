using Foundation;
using Ralmevik.Core.Extensions;
using Ralmevik.Core.ViewModels;
using Ralmevik.iOS.Infrastructure;
using Ralmevik.iOS.View.Base;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using UIKit;

namespace Ralmevik.iOS.Views.Cells;

public partial class OrderSummaryTotalTableViewCell : BaseTableViewCell
{
    /// <summary>
    /// Write-only property that exists so the binding in Setup can target it by name; it maps
    /// IsLastItem onto which corners of RootView are rounded.
    /// </summary>
    public int RoundBottom
    {
        set {
            // Starts from the current mask, so case 1 only adds the top corners and leaves any
            // bottom corners already set.
            var corners = RootView.Layer.MaskedCorners;

            switch (value)
            {
                // A value of 1 rounds the top two corners, 2 rounds all four, and any other value,
                // including 0, clears all four.
                case 1:
                    corners |= CoreAnimation.CACornerMask.MinXMinYCorner;
                    corners |= CoreAnimation.CACornerMask.MaxXMinYCorner;
                    break;
                case 2:
                    corners |= CoreAnimation.CACornerMask.MinXMinYCorner;
                    corners |= CoreAnimation.CACornerMask.MaxXMinYCorner;
                    corners |= CoreAnimation.CACornerMask.MinXMaxYCorner;
                    corners |= CoreAnimation.CACornerMask.MaxXMaxYCorner;
                    break;
                default:
                    corners &= ~CoreAnimation.CACornerMask.MinXMinYCorner;
                    corners &= ~CoreAnimation.CACornerMask.MaxXMinYCorner;
                    corners &= ~CoreAnimation.CACornerMask.MinXMaxYCorner;
                    corners &= ~CoreAnimation.CACornerMask.MaxXMaxYCorner;
                    break;
            }

            // The mask is copied out, edited and written back, so the layer only sees the final
            // combination.
            RootView.Layer.MaskedCorners = corners;
            // Brought to the front after the change so the rounded RootView draws above its
            // siblings.
            RootView.Superview?.BringSubviewToFront(RootView);
        }
    }

    protected override void Setup()
    {
        base.Setup();

        // Deferred until a data context exists; the string "RoundBottom" must match the property
        // name above or the binding fails at runtime.
        BindingContext.DelayBind(() =>
        {
            this.CreateBinding(this).For("RoundBottom").To((Ralmevik.Core.ViewModels.Cells.OrderSummaryTotalCellViewModel vm) => vm.RoundBottom).Apply();
        });
    }

    protected override void ApplyBindings()
    {
        base.ApplyBindings();

        // Every row below reads from one OrderSummaryTotalCellViewModel, and nothing shows until
        // Apply at the end. The credits, freight, remaining-balance, perks, promos and store
        // pickup lines have no amount in this version's totals, so they stay hidden.
        foreach (var unused in new UIView[] { ABHCreditsContainer, FreightChargesContainer, RemainingBalanceContainer, PoolPerksContainer, PromosContainer, StorePickupContainer })
            unused.Hidden = true;

        var productViewModelSet = this.CreateBindingSet<OrderSummaryTotalTableViewCell, Ralmevik.Core.ViewModels.Cells.OrderSummaryTotalCellViewModel>();
        productViewModelSet.Bind(OrderSavingsContainer).For(v => v.BindVisible()).To(x => x.OrderDiscountVisible);
        productViewModelSet.Bind(EstimatedRewardsWrapper).For(v => v.BindVisible()).To(x => x.ShowEstimatedRewards);
        productViewModelSet.Bind(GiftCardDiscountContainer).For(v => v.BindVisible()).To(x => x.GiftCardDiscountVisible);
        productViewModelSet.Bind(ProductSavingsContainer).For(v => v.BindVisible()).To(x => x.ProductSavingsVisible);
        productViewModelSet.Bind(ShippingDiscountContainer).For(v => v.BindVisible()).To(x => x.ShippingDiscountVisible);
        productViewModelSet.Bind(SubtotalTitleLabel).To(x => x.SubTotalTitle);
        productViewModelSet.Bind(SubtotalLabel).To(x => x.SubTotal);
        productViewModelSet.Bind(SalesTaxTitleLabel).To(x => x.SalesTaxTitle);
        productViewModelSet.Bind(TaxLabel).To(x => x.SalesTax);
        productViewModelSet.Bind(ShippingTitleLabel).To(x => x.ShippingTitle);
        productViewModelSet.Bind(ShippingLabel).To(x => x.Shipping);
        productViewModelSet.Bind(TotalTitleLabel).To(x => x.GrandTotalTitle);
        productViewModelSet.Bind(TotalLabel).To(x => x.Total);
        productViewModelSet.Bind(OrderDiscountTitle).To(x => x.OrderSavingsTitle);
        productViewModelSet.Bind(OrderDiscountValue).To(x => x.OrderSavings);
        productViewModelSet.Bind(TotalSavingsTitleLabel).To(x => x.ProductSavingsTitle);
        productViewModelSet.Bind(TotalSavingsLabel).To(x => x.ProductSavings);
        productViewModelSet.Bind(ShippingDiscountTitleLabel).To(x => x.ShippingDiscountTitle);
        productViewModelSet.Bind(ShippingDiscountLabel).To(x => x.ShippingDiscount);
        productViewModelSet.Bind(GiftCardDiscountTitle).To(x => x.GiftCardTitle);
        productViewModelSet.Bind(GiftCardDiscountValue).To(x => x.GiftCardDiscount);
        productViewModelSet.Bind(EstimatedRewardsTitle).To(x => x.RewardsTitle);
        productViewModelSet.Bind(EstimatedRewardsValue).To(x => x.EstimatedRewardsValue);
        productViewModelSet.Bind(RewardInfoButton).To(x => x.RewardInfoCommand);
        productViewModelSet.Apply();
    }
}
