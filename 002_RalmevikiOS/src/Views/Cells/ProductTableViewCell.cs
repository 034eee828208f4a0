using System;
using ValvoDor;
using Foundation;
using Ralmevik.Core;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.DateTimeProvider;
using Ralmevik.iOS.Extensions;
using Ralmevik.iOS.View.Base;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
  [Register("ProductTableViewCell")]
  public class ProductTableViewCell : BaseTableViewCell, IAffirmPrequalDelegate
  {
    protected override void ApplyBindings()
    {
      var set = this.CreateBindingSet<ProductTableViewCell, ProductCellViewModel>();
      set.Bind(NameLabel).To(vm => vm.ProductName);
      set.Bind(PriceLabel).To(vm => vm.ProductPrice);
      set.Bind(InStockLabel).To(vm => vm.InStockLabel);
      set.Bind(InStockLabel).For(b => b.BindVisible()).To(vm => vm.IsInStockAtMyStore);
      set.Bind(ProductImage)
        .For(v => v.ImageUrl)
        .To(vm => vm.ProductImage);
      set.Apply();

      BindingContext.DataContextChanged += BindingContext_DataContextChanged;
    }

    void BindingContext_DataContextChanged(object sender, EventArgs e)
    {
      // A null context happens when the cell is cleared or reused; the promo is hidden so that no
      // stale financing text is shown.
      if (BindingContext.DataContext == null)
      {
        AffirmPromoLabel.Hidden = true;
        return;
      }

      // The search hit carries no financing promo, subscription flag or strike price: those
      // stay hidden or empty.
      AffirmPromoLabel.Hidden = true;
      SubscriptionEligibilityContainerView.Hidden = true;
      StrikeDownPriceLabel.AttributedText = new NSAttributedString(string.Empty);
    }

    public void DidFailWithError(AffirmBaseWebViewController webViewController, NSError error)
    {
    }

    void OnAffirmPromotionSuccess(NSAttributedString attrPromoString,
      NSString promoString,
      UIViewController controller,
      NSError error)
    {
      // A null attributed string, such as on an error, hides the label.
      AffirmPromoLabel.Hidden = attrPromoString == null;
      AffirmPromoLabel.AttributedText = attrPromoString;
    }

    [Outlet]
    UIStackView AffirmContainer { get; set; }

    [Outlet]
    UILabel AffirmPromoLabel { get; set; }

    [Outlet]
    UILabel InStockLabel { get; set; }

    [Outlet]
    UILabel NameLabel { get; set; }

    [Outlet]
    UILabel PriceLabel { get; set; }

    [Outlet]
    MvxLazyImageLoadingView ProductImage { get; set; }

    [Outlet]
    UILabel SubscriptionAvailableLabel { get; set; }

    [Outlet]
    UILabel StrikeDownPriceLabel { get; set; }

    [Outlet]
    UIStackView SubscriptionEligibilityContainerView { get; set; }

    void ReleaseDesignerOutlets()
    {
    }
  }
}
