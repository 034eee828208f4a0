/*
 * Shows one product as a self-sizing table of description, media, specification, fulfilment,
 * accessory, review and warranty rows, with a price and add-to-cart footer bound to the view
 * model. The view model drives three interactions through bound properties: a row expand, which
 * ToggleDescription animates and then reports back, and two promotion requests, each of which
 * builds a promotion web page inside a navigation controller and hands it to the view model's
 * ShareText. A successful promotion stores the returned code on the view model and closes the
 * page. On the product-page path it then presents the as-low-as web view with themed options.
 * Web-view failures reported to DidFailWithError colour an error screen and, for a cart web view,
 * present it over this one.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AffirmCartSDK;
using ValvoDor;
using CoreAnimation;
using CoreGraphics;
using Foundation;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Shop;
using Ralmevik.iOS.Converters;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Cells;
using MvvmCross.Base;
using MvvmCross.ViewModels;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using UIKit;

namespace Ralmevik.iOS.Views.Shop;

[Register("ProductDetailViewController")]
public partial class ProductDetailViewController : BaseListViewController<ProductDetailViewModel>, IAffirmPrequalDelegate
{
    /// <summary>
    /// Backing field for the view model's expand interaction; the property setter below keeps one
    /// ToggleDescription subscription on whichever instance it holds.
    /// </summary>
    private IMvxInteraction<ExpandCellArgs> _expandCellAnimation;
    private IMvxInteraction<double> _affirmPromotionDisplay;
    private IMvxInteraction<double> _affirmPromotionDisplayRecentView;
    private NSAttributedString _emptyString;
    /// <summary>
    /// Host of the most recent promotion page, kept so the success handlers can dismiss it; each
    /// new request replaces it.
    /// </summary>
    private UIViewController _promoController;

    [Outlet]
    private UIStackView ABHMessageView { get; set; }

    [Outlet]
    private RoundedCornerButton AddToCart { get; set; }

    [Outlet]
    private UIStackView AddToCartStackView { get; set; }

    [Outlet]
    private UIView AddToCartView { get; set; }

    [Outlet]
    private UIStackView AffirmContainer { get; set; }

    [Outlet]
    private UIButton AffirmPromoButton { get; set; }

    [Outlet]
    private UIView EmptyView { get; set; }

    [Outlet]
    private UIView Footer { get; set; }

    [Outlet]
    private UILabel MemberShipProgramLabel { get; set; }

    [Outlet]
    private UILabel Price { get; set; }

    [Outlet]
    private UILabel PriceTitle { get; set; }

    [Outlet]
    private UILabel StrikeThroughPrice { get; set; }

    [Outlet]
    private UITableView Table { get; set; }

    /// <summary>
    /// Pairs a view-model property name with the class name of the cell that renders it, for the
    /// base list controller. A property can appear in more than one pair with different cells, as
    /// ProductSpecification and ProductAttributes do.
    /// </summary>
    public override IEnumerable<ICellMapping> ViewModelMappings
    {
        get
        {
            var cellMappings = new List<CellMapping>
            {
                new CellMapping(nameof(ProductDetailViewModel.ProductDescriptionTitle), nameof(ProductDetailHeaderTableViewCell)),
                new CellMapping(nameof(ProductDetailViewModel.ProductDescription), nameof(ProductDescriptionTableViewCell))
            };
            cellMappings.Add(new CellMapping(nameof(ProductDetailViewModel.ProductImageDescriptions), nameof(
                ImageWithDescriptionTableViewCell)));
            cellMappings.Add(new CellMapping(nameof(ProductDetailViewModel.ProductImageDescriptions2), nameof(
                ImageWithDescriptionTableViewCell)));
            cellMappings.Add(new CellMapping(nameof(ProductDetailViewModel.ProductTextDescriptions), nameof(
                ProductDetailsTableViewCell)));
            cellMappings.Add(new CellMapping(nameof(ProductDetailViewModel.ProductBullets), nameof(
                SpecificationTableViewCell)));
            cellMappings.Add(new CellMapping(nameof(ProductDetailViewModel.ProductDisclaimers), nameof(NoticeTableViewCell)));
            cellMappings.Add(new CellMapping(nameof(ProductDetailViewModel.ProductInventoryInfo), nameof(
                       FulfilmentOptionsTableViewCell)));
            cellMappings.Add(new CellMapping(nameof(ProductDetailViewModel.AccessoryHeaderText), nameof(
                          RoundedTextHeaderTableViewCell)));
            // This entry names its cell by a literal string rather than nameof, so renaming that
            // cell class will not update it.
            cellMappings.Add(new CellMapping(nameof(ProductDetailViewModel.Accessories), 
                          "ProductCollectionTableViewCell"));
            cellMappings.Add(new CellMapping(nameof(ProductDetailViewModel.ProductDownloadableLinks), nameof(
                ProductDetailsTableViewCell)));
            cellMappings.Add(new CellMapping(nameof(ProductDetailViewModel.ProductReviews), nameof(
                   ReviewsNavigationTableViewCell)));
            cellMappings.Add(new CellMapping(nameof(ProductDetailViewModel.ProductSpecification), nameof(SpecificationsTableViewCell)));
            cellMappings.Add(new CellMapping(nameof(ProductDetailViewModel.ProductAttributes), nameof(VariationSelectionTableViewCell)));
            cellMappings.Add(new CellMapping(nameof(ProductDetailViewModel.ProductSpecification), nameof(SpecificationTableViewCell)));
            cellMappings.Add(new CellMapping(nameof(ProductDetailViewModel.ProductAttributes), nameof(QuantitySelectionTableViewCell)));
            cellMappings.Add(new CellMapping(nameof(ProductDetailViewModel.ProductWarranty), nameof(ProductWarrantiesTableViewCell)));
            cellMappings.Add(new CellMapping(nameof(ProductDetailViewModel.ProductManual), nameof(
                ProductDetailsTableViewCell)));
            return cellMappings;
        }
    }

    /// <summary>
    /// The base list controller works with the storyboard outlet Table as its table.
    /// </summary>
    public override UITableView TableView => Table;

    /// <summary>
    /// Used in ViewDidLoad as the table's row estimate before automatic sizing measures each row.
    /// </summary>
    protected override float EstimatedRowHeight => 70f;

    /// <summary>
    /// Bound one-way to the view model's ExpandAnimation. Removing the handler from the old
    /// instance before adding it to the new one means a rebinding never leaves ToggleDescription
    /// subscribed twice.
    /// </summary>
    public IMvxInteraction<ExpandCellArgs> ExpandCellAnimation
    {
        get => _expandCellAnimation;
        set
        {
            if (_expandCellAnimation != null)
            {
                _expandCellAnimation.Requested -= ToggleDescription;
            }

            _expandCellAnimation = value;

            if (_expandCellAnimation != null)
            {
                _expandCellAnimation.Requested += ToggleDescription;
            }
        }
    }

    /// <summary>
    /// Bound one-way to the view model's AffirmPromotionDisplay; each request carries the amount
    /// the promotion page shows.
    /// </summary>
    public IMvxInteraction<double> AffirmPromotionDisplay
    {
        get => _affirmPromotionDisplay;
        set
        {
            if (_affirmPromotionDisplay != null)
            {
                _affirmPromotionDisplay.Requested -= AffirmPromotionDisplay_Requested;
            }

            _affirmPromotionDisplay = value;

            if (_affirmPromotionDisplay != null)
            {
                _affirmPromotionDisplay.Requested += AffirmPromotionDisplay_Requested;
            }
        }
    }

    /// <summary>
    /// Same subscribe pattern for the recent-view request, whose success handler stores the code
    /// but opens no further view.
    /// </summary>
    public IMvxInteraction<double> AffirmPromotionDisplayRecentView
    {
        get => _affirmPromotionDisplayRecentView;
        set
        {
            if (_affirmPromotionDisplayRecentView != null)
            {
                _affirmPromotionDisplayRecentView.Requested -= AffirmPromotionDisplay_RecentView;
            }

            _affirmPromotionDisplayRecentView = value;

            if (_affirmPromotionDisplayRecentView != null)
            {
                _affirmPromotionDisplayRecentView.Requested += AffirmPromotionDisplay_RecentView;
            }
        }
    }

    protected override bool ShowCartIcon => false;

    protected bool ShowAddTOCartLayout=>true;

    public override void ViewDidLoad()
    {
        _emptyString = new NSAttributedString("");
        // Makes the layout table self-sizing before base.ViewDidLoad runs, so the base
        // class works with this instance. Rows use automatic height, estimated at 70 points.
        Table.EstimatedRowHeight = EstimatedRowHeight;
        Table.RowHeight = UITableView.AutomaticDimension;
        // Index 0 puts the table at the back of the view stack, so the footer and the other
        // outlets are drawn above it.
        View.InsertSubview(Table, 0);

        // Waits about 100 ms on a worker thread, then closes Reveal to the right without
        // animation; the UI call goes back to the main thread through InvokeOnMainThread.
        Task.Run(() =>
        {
            Task.Delay(TimeSpan.FromMilliseconds(100)).Wait();
            InvokeOnMainThread(() =>
            {
                Reveal.CloseToRight(false);
            });
        });
        base.ViewDidLoad();
    }

    public override void ViewWillAppear(bool animated)
    {
        // Set before base.ViewWillAppear, so these values are already in place when the base runs:
        // no task-bar safe area, an opaque bar and a bar alpha of 0.
        RespectsTaskBarSafeArea = false;
        UseTranslucentNavigationBar = false;
        NavigationBarAlphaValue = 0.0f;
        base.ViewWillAppear(animated);

        // Gives the navigation bar the bundled background image while this screen is shown;
        // ViewWillDisappear clears it again.
        NavigationController?.NavigationBar.SetBackgroundImage(UIImage.FromBundle("NavigationBackground"), UIBarMetrics.Default);
    }

    public override void ViewWillDisappear(bool animated)
    {
        base.ViewWillDisappear(animated);
        // Null removes the image set in ViewWillAppear, so the next screen gets the bar without
        // it.
        NavigationController?.NavigationBar.SetBackgroundImage(null, UIBarMetrics.Default);
    }

    protected override void ApplyBindings()
    {
        base.ApplyBindings();

        var set = this.CreateBindingSet<ProductDetailViewController, ProductDetailViewModel>();

        // Footer and EmptyView are bound to the same BarcodeActive flag, one of them inverted, so
        // exactly one of the two is hidden at a time.
        set.Bind(Footer).For(v => v.BindHidden()).To(vm => vm.BarcodeActive);
        set.Bind(EmptyView).For(v => v.BindHidden()).To(vm => vm.BarcodeActive).WithConversion(new InverseBoolConverter());

        set.Bind(Price).To(vm => vm.ActualPrice);
        // Visibility is driven by the price values rather than by flags, so the strike-through
        // price follows PreviousPrice and the title, message view and member label follow
        // ActualPrice.
        set.Bind(StrikeThroughPrice).For(v => v.BindVisibility()).To(vm => vm.PreviousPrice);
        set.Bind(PriceTitle).For(v => v.BindVisibility()).To(vm => vm.ActualPrice);
        set.Bind(ABHMessageView).For(v => v.BindVisibility()).To(vm => vm.ActualPrice);
        set.Bind(MemberShipProgramLabel).For(v => v.BindVisibility()).To(vm => vm.ActualPrice);
        set.Bind(AffirmContainer).For(v => v.BindVisibility()).To(vm => vm.ShowAddToCart);
        set.Bind(AddToCartView).For(v => v.BindVisibility()).To(vm => vm.ShowAddToCart);
        // The member label's text comes as HTML from the view model and is converted to an
        // attributed string.
        set.Bind(MemberShipProgramLabel).For(v => v.AttributedText).To(vm => vm.MemberLabelTitleFormatted).WithConversion(new TextToHtmlConverter());
        // These one-way bindings hand the view model's interaction objects to the properties
        // above, whose setters attach the handlers.
        set.Bind(this).For(v => v.ExpandCellAnimation).To(vm => vm.ExpandAnimation).OneWay();
        set.Bind(this).For(v => v.AffirmPromotionDisplay).To(vm => vm.AffirmPromotionDisplay).OneWay();
        set.Bind(this).For(v => v.AffirmPromotionDisplayRecentView).To(vm => vm.AffirmPromotionDisplayRecentView).OneWay();

        // Sets the current title at once; ViewModel may be null here, giving a null title. The
        // binding on the next line keeps the title in step afterwards.
        AddToCart.SetTitle(ViewModel?.ButtonTitle, UIControlState.Normal);
        set.Bind(AddToCart).For("Title").To(vm => vm.ButtonTitle);

        set.Bind(AddToCart).For(v => v.BindTap()).To(vm => vm.AddItemToCart);
        // The button's style follows whether the promotion option is selected, through a
        // converter.
        set.Bind(AddToCart).For(nameof(AddToCart.Style)).To(vm => vm.IsAffirmSelected).WithConversion(new AffirmSelectedBackgroundConverter());
        // Enabled and visible both follow ItemNotOnPreOrder, so a pre-order item shows no usable
        // add-to-cart button.
        set.Bind(AddToCart).For(v => v.Enabled).To(vm => vm.ItemNotOnPreOrder);
        set.Bind(AddToCart).For(v => v.BindVisible()).To(vm => vm.ItemNotOnPreOrder);
        // None of the bindings above takes effect until Apply.
        set.Apply();
    }

    /// <summary>
    /// Toggles the section in its cell model, then re-lays out the table and tells the view model
    /// the animation ended. When the content gets shorter,
    /// the offset moves up by the height lost so the visible part stays in place. For example, 1200
    /// to 1000 points moves the offset up by 200.
    /// </summary>
    private void ToggleDescription(object? sender, MvxValueEventArgs<ExpandCellArgs> vargs)
    {
        Action updateAction = () =>
        {
            // The cell's model changes first, so the table update that follows measures the new
            // heights.
            vargs.Value.UpdateCell();
            TableView.BeginUpdates();
            // Taken after BeginUpdates, before EndUpdates recomputes the layout, so this is the
            // height before the toggle.
            var oldSize = TableView.ContentSize;

            Action callback = () =>
            {
                var newSize = TableView.ContentSize;
                // The height change: negative when the content shrank, positive when it grew.
                var newPosition = newSize.Height - oldSize.Height;

                if (newPosition < 0)
                {
                    TableView.SetContentOffset(new CoreGraphics.CGPoint(0, TableView.ContentOffset.Y + newPosition), false);
                }

                // Runs whether or not the offset moved, so the view model always learns the
                // animation has ended.
                vargs.Value.Callback();
            };

            TableView.EndUpdates();
            // A transaction with a completion block defers the callback until the current
            // animations finish, so ContentSize is final when the callback reads it.
            CATransaction.Begin();
            CATransaction.SetCompletionBlock(callback);
            CATransaction.Commit();
        };
        // A zero-length transition runs the update block against the table's view.
        UIView.Transition(TableView, 0.0f, UIViewAnimationOptions.CurveEaseInOut, updateAction,
            null);
    }

    /// <summary>
    /// Builds the Affirm promotion page for the amount in e and wraps it in a navigation controller
    /// with a close button, presented over this screen. A successful promotion then opens the
    /// prequalification flow.
    /// </summary>
    private void AffirmPromotionDisplay_Requested(object? sender, MvxValueEventArgs<double> e)
    {
        // The page is configured from theme settings, app configuration, constants and the
        // session's currency code; e.Value is the amount it promotes.
        var testWebView = new AffirmPromotionWebViewController(Theme.EnvironmentSettingValue(".AffirmUrl"), Theme.EnvironmentSettingValue(".AffirmPublicKey"), ConfigurationManager.AppSettings.AffirmEnvironment, Constants.RuntimeEnvironment, Constants.AffirmMerchantCode, SettingsStateManager.SessionCountrySettings.CurrencyCode, e.Value);
        // Kept in the field so OnAffirmPromotionSuccess can dismiss it later; a second request
        // overwrites the reference.
        _promoController = new UIViewController();
        _promoController.View.AddSubview(testWebView);
        testWebView.FillInParent(_promoController.View);
        // Over-full-screen with a 90 % opaque white background, so this screen shows faintly
        // behind the page.
        _promoController.ModalPresentationStyle = UIModalPresentationStyle.OverFullScreen;
        _promoController.View.BackgroundColor = UIColor.White.ColorWithAlpha(0.9f);
        // This handler is what links a successful promotion to the as-low-as view.
        testWebView.OnPromoSuccessful = OnAffirmPromotionSuccess;
        var barButton = new UIBarButtonItem(UIImage.FromBundle("IconDrawerClose"), UIBarButtonItemStyle.Plain, (sender, args) =>
        {
            // The close button takes the page out of its host and dismisses the host with
            // animation.
            testWebView.RemoveFromSuperview();
            _promoController.DismissViewController(true, null);
        });
        _promoController.NavigationItem.LeftBarButtonItem = barButton;
        var promotionNavigation = new UINavigationController(_promoController);
        promotionNavigation.NavigationBar.SetBackgroundImage(UIImage.FromBundle("NavigationBackground"), UIBarMetrics.Default);
        // The navigation controller goes to the view model's ShareText rather than being presented
        // here.
        ViewModel.ShareText(promotionNavigation);
    }

    /// <summary>
    /// Builds the same promotion page as AffirmPromotionDisplay_Requested; only the success handler
    /// differs.
    /// </summary>
    private void AffirmPromotionDisplay_RecentView(object? sender, MvxValueEventArgs<double> e)
    {
        var testWebView = new AffirmPromotionWebViewController(Theme.EnvironmentSettingValue(".AffirmUrl"), Theme.EnvironmentSettingValue(".AffirmPublicKey"), ConfigurationManager.AppSettings.AffirmEnvironment, Constants.RuntimeEnvironment, Constants.AffirmMerchantCode, SettingsStateManager.SessionCountrySettings.CurrencyCode, e.Value);
        _promoController = new UIViewController();
        _promoController.View.AddSubview(testWebView);
        testWebView.FillInParent(_promoController.View);
        _promoController.ModalPresentationStyle = UIModalPresentationStyle.OverFullScreen;
        _promoController.View.BackgroundColor = UIColor.White.ColorWithAlpha(0.9f);
        testWebView.OnPromoSuccessful = OnAffirmPromotionSuccessRecentView;
        var barButton = new UIBarButtonItem(UIImage.FromBundle("IconDrawerClose"), UIBarButtonItemStyle.Plain, (sender, args) =>
        {
            testWebView.RemoveFromSuperview();
            _promoController.DismissViewController(true, null);
        });
        _promoController.NavigationItem.LeftBarButtonItem = barButton;
        var promotionNavigation = new UINavigationController(_promoController);
        promotionNavigation.NavigationBar.SetBackgroundImage(UIImage.FromBundle("NavigationBackground"), UIBarMetrics.Default);
        ViewModel.ShareText(promotionNavigation);
    }

    /// <summary>
    /// Stores the returned code as a string, or null when promoString is null, and dismisses the
    /// stored host without animation.
    /// </summary>
    private void OnAffirmPromotionSuccessRecentView(NSAttributedString attrPromoString, NSString promoString, UIViewController controller, NSError error)
    {
        ViewModel.AffirmProductPromoCode = promoString?.ToString();
        _promoController.DismissViewController(false, null);
    }

    /// <summary>
    /// Same as the recent-view handler, then opens the as-low-as view straight away.
    /// </summary>
    private void OnAffirmPromotionSuccess(NSAttributedString attrPromoString, NSString promoString, UIViewController controller, NSError error)
    {
        ViewModel.AffirmProductPromoCode = promoString?.ToString();
        _promoController.DismissViewController(false, null);
        // Called directly with a null sender and empty event args.
        AffirmPromotion_TouchUpInside(null, new EventArgs());
    }

    /// <summary>
    /// Builds the as-low-as options from theme values for the lower half, the terms, the modal
    /// header and the logo badge, then shows the web view in its own host over this screen.
    /// </summary>
    private void AffirmPromotion_TouchUpInside(object? sender, EventArgs e)
    {
        var options = new AffirmAsLowAsOptions();
        options.LowerHalfBackgroundColor = Theme.AffirmOptionsLowerHalfBackgroundColorValue;
        options.LowerHalfPrequalifyLabelColor = Theme.AffirmOptionsLowerHalfPrequalifyLabelColorValue;
        options.LowerHalfLearnMoreLinkColor = Theme.AffirmOptionsLowerHalfLearnMoreLinkColorValue;
        options.LowerHalfTermsColor = Theme.AffirmOptionsLowerHalfTermsColorValue;
        options.ModalTotalHeaderTextColor = Theme.AffirmOptionsModalTotalHeaderTextColorValue;
        options.ModalLogoBadgeHidden = Theme.AffirmOptionsModalLogoBadgeHiddenValue;

        var viewController = new UIViewController();

        // TempWebView is built with these options only when null and reused after that, so options
        // from a later call do not reach an already built view.
        viewController.View.AddSubview(TempWebView ??= GetdAffirmWebView(options));
        _ = TempWebView.FillInParent(viewController.View);

        viewController.ModalPresentationStyle = UIModalPresentationStyle.OverFullScreen;
        viewController.View.BackgroundColor = UIColor.White.ColorWithAlpha(0.9f);

        // Closing takes the web view out of this host but leaves it in TempWebView for the next
        // call.
        var barButton = new UIBarButtonItem(UIImage.FromBundle("IconDrawerClose"), UIBarButtonItemStyle.Plain, (_, _) =>
        {
            TempWebView.RemoveFromSuperview();
            viewController.DismissViewController(true, null);
        });
        viewController.NavigationItem.LeftBarButtonItem = barButton;


        var navigation = new UINavigationController(viewController);
        navigation.NavigationBar.SetBackgroundImage(UIImage.FromBundle("NavigationBackground"), UIBarMetrics.Default);

        // Unlike the promotion page, this host is presented directly by this controller.
        PresentViewController(navigation, true, null);
    }

    /// <summary>
    /// Called with web-view failures. It makes the error screen's navigation view and the failing
    /// page translucent white and clears the error view's own background, whatever the page type.
    /// </summary>
    public void DidFailWithError(AffirmBaseWebViewController webViewController, NSError error)
    {   
        var view = new ErrorViewController("");
        var navigationView = new UINavigationController(view);

        navigationView.View.BackgroundColor = UIColor.White.ColorWithAlpha(0.7f);
        view.View.BackgroundColor = UIColor.Clear;
        webViewController.View.BackgroundColor = UIColor.White.ColorWithAlpha(0.7f);

        // Only a cart web view leads to the error screen being presented; any other type gets the
        // colour changes alone.
        switch (webViewController)
        {
            case AffirmCartWebViewController:
            // Stored in _preQualError, presented with animation, and TempWebView is taken off
            // screen.
            _preQualError = navigationView;
              PresentViewController(_preQualError, true, null);
             TempWebView.RemoveFromSuperview();
                break;
        }



    }

    /// <summary>
    /// Disposes each outlet and sets it to null; the null checks let a repeated call pass over
    /// outlets already released.
    /// </summary>
    private void ReleaseDesignerOutlets()
    {
        if (ABHMessageView != null)
        {
            ABHMessageView.Dispose();
            ABHMessageView = null;
        }

        if (AddToCart != null)
        {
            AddToCart.Dispose();
            AddToCart = null;
        }

        if (AddToCartStackView != null)
        {
            AddToCartStackView.Dispose();
            AddToCartStackView = null;
        }

        if (AddToCartView != null)
        {
            AddToCartView.Dispose();
            AddToCartView = null;
        }

        if (AffirmContainer != null)
        {
            AffirmContainer.Dispose();
            AffirmContainer = null;
        }

        if (AffirmPromoButton != null)
        {
            AffirmPromoButton.Dispose();
            AffirmPromoButton = null;
        }

        if (EmptyView != null)
        {
            EmptyView.Dispose();
            EmptyView = null;
        }

        if (Footer != null)
        {
            Footer.Dispose();
            Footer = null;
        }

        if (MemberShipProgramLabel != null)
        {
            MemberShipProgramLabel.Dispose();
            MemberShipProgramLabel = null;
        }

        if (Price != null)
        {
            Price.Dispose();
            Price = null;
        }

        if (PriceTitle != null)
        {
            PriceTitle.Dispose();
            PriceTitle = null;
        }

        if (StrikeThroughPrice != null)
        {
            StrikeThroughPrice.Dispose();
            StrikeThroughPrice = null;
        }

        if (Table != null)
        {
            Table.Dispose();
            Table = null;
        }
    }
}
