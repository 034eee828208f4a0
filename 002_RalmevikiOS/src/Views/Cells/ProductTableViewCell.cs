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
    protected override void Setup()
    {
      base.Setup();

      // Five taps on the name run the product's debug HTML modal command; this assumes the data
      // context is a ProductSearchItemCellViewModel.
      var tapGesture = new UITapGestureRecognizer(() =>
      {
        // Out: the debug HTML modal command and its HTML page exist nowhere in Core or the SDKs.
      })
      { NumberOfTapsRequired = 5 };
      NameLabel.UserInteractionEnabled = true;
      NameLabel.AddGestureRecognizer(tapGesture);
    }

    protected override void ApplyBindings()
    {
      var set = this.CreateBindingSet<ProductTableViewCell, ProductCellViewModel>();
      set.Bind(NameLabel).To(vm => vm.ProductName);
      set.Bind(PriceLabel).To(vm => vm.ProductPrice);
      set.Bind(InStockLabel).For(b => b.BindInStockOnline()).To(vm => vm.InStockLabel);
      set.Bind(InStockLabel).For(b => b.BindVisible()).To(vm => vm.IsInStockAtMyStore);
      // Out: the subscription-eligibility binding; a search hit carries no subscription flag.
      set.Bind(ProductImage)
        .For(v => v.ImageUrl)
        .To(vm => vm.ProductImage);
      set.Bind(ProductImage)
        .For(v => v.BindTap())
        .To(vm => vm.SelectProductCommand);
      set.Bind(InStockLabel)
        .For(v => v.BindTap())
        .To(vm => vm.SelectProductCommand);
      set.Bind(AffirmPromoLabel)
        .For(v => v.BindTap())
        .To(vm => vm.SelectProductCommand);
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

      // Out: the Affirm promotion hook; a search hit carries no financing promo, so it stays hidden.
      AffirmPromoLabel.Hidden = true;
      SubscriptionEligibilityContainerView.Hidden = true;

      // Out: the strike price parse and its strikethrough label; a search hit carries no strike
      // price, so the label is always emptied, as below, so that reused cells keep no old value.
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
