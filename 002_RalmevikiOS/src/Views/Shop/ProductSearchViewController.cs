/*
 * Runs a modal search screen whose search bar sits in the navigation bar. The bar sends each typed
 * change to the view model's observer and submits on the search key, while suggestion and header
 * rows fill the table. Search text and a hide-keyboard flag arrive from the view model through
 * write-only properties. ViewDidAppear then puts the text in the bar, runs the search once and
 * drops the keyboard if asked. A promotion request builds a promotion page that goes to the view
 * model's ShareText, whose success handler stores the returned code; a failure on that page takes
 * it off screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValvoDor;
using CoreGraphics;
using Foundation;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Shop;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using Ralmevik.iOS.Views.Cells;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using UIKit;

namespace Ralmevik.iOS.Views.Shop;

/// <summary>
/// Modal search screen: the typed text brings search suggestions; a picked suggestion or the
/// submitted text goes back to the screen that opened the search, and an Affirm promotion can be
/// opened from results.
/// </summary>
[MvxModalPresentation(WrapInNavigationController = true)]
public class ProductSearchViewController : BaseListViewController<ProductSearchViewModel>, IUISearchBarDelegate,
    IUIBarPositioningDelegate, IUIGestureRecognizerDelegate, IAffirmPrequalDelegate, IUITextFieldDelegate
{
    /// <summary>
    /// _searchText and _hideKeyboard are filled by bindings and acted on only in ViewDidAppear.
    /// </summary>
    private string _searchText;
    private bool _hideKeyboard;
    private UITextField searchTextField;
    private IMvxInteraction<double> _affirmPromotionDisplay;
    private UIView searchView;

    public ProductSearchViewController()
    {
        // Created in the constructor, so the bindings and ViewDidLoad find it ready.
        SearchBar = new UISearchBar();
        // Typing and the keyboard's search key reach this controller (TextChanged,
        // SearchButtonClicked below).
        SearchBar.Delegate = this;
        // Its Cancel closes the search (bound to CloseCommand).
        SearchBar.ShowsCancelButton = true;
    }

    /// <summary>
    /// Write-only binding targets for vm.SearchText and vm.HideKeyboard.
    /// </summary>
    public string SearchText { set => _searchText = value; }
    public bool HideKeyboard { set => _hideKeyboard = value; }

    public UISearchBar SearchBar { get; }

    /// <summary>The promotion page on show, in the controller presented over this one, if any.</summary>
    private UIView TempWebView => (PresentedViewController as UINavigationController)?.TopViewController?.View?.Subviews.OfType<AffirmPromotionWebViewController>().FirstOrDefault();

    /// <summary>
    /// Same subscribe pattern as the other interaction properties: detach from the old instance,
    /// attach to the new one.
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
    /// A new array of the two mappings is built on each read.
    /// </summary>
    public override IEnumerable<ICellMapping> ViewModelMappings => new ICellMapping[]
    {
        new CellMapping<SuggestionCellViewModel>(nameof(SuggestionTableViewCell), UINib.FromName(nameof(SuggestionTableViewCell), NSBundle.MainBundle)),
        new CellMapping<TextHeaderCellViewModel>(nameof(TextHeaderTableViewCell), UINib.FromName(nameof(TextHeaderTableViewCell), NSBundle.MainBundle))
    };

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
        // The recogniser does not cancel touches, so taps still reach the table rows; this
        // controller is its delegate.
        var tapGesture = new UITapGestureRecognizer
        {
            CancelsTouchesInView = false, 
            Delegate = this,
        };

        View.AddGestureRecognizer(tapGesture);
        // The bar sits in the navigation bar above the suggestions.
        NavigationItem.TitleView = SearchBar;

    }

    public override void ViewWillAppear(bool animated)
    {
        RespectsTaskBarSafeArea = false;
        UseTranslucentNavigationBar = false;
        NavigationBarAlphaValue = 0.0f;
        base.ViewWillAppear(animated);
        // Focus goes to the bar on each appearance, opening the keyboard; ViewDidAppear may take
        // it away again.
        SearchBar.BecomeFirstResponder();
        // Added here and removed in ViewWillDisappear.
        SearchBar.OnEditingStarted += SearchBar_OnEditingStarted;
    }

    public override void ViewDidAppear(bool animated)
    {

        // A search text set before appearing goes into the bar and is searched once if the command
        // allows it; e.g. "drill" fills the bar and runs SearchButtonCommand with "drill".
        if (!string.IsNullOrEmpty(_searchText))
        {
            SearchBar.Text = _searchText;
            if (ViewModel?.SearchButtonCommand != null && ViewModel.SearchButtonCommand.CanExecute(_searchText))
            {
                ViewModel.SearchButtonCommand.Execute(_searchText);
            }
        }
        // With HideKeyboard set, the focus taken in ViewWillAppear is given up and the bar is
        // pinned to its parent's margins.
        if (_hideKeyboard)
        {
            SearchBar.ResignFirstResponder();
            SearchBar.PinConstraintToParent().MarginConstraints();
        }

        base.ViewDidAppear(animated);
    }

    public override void ViewWillDisappear(bool animated)
    {
        base.ViewWillDisappear(animated);
        SearchBar.OnEditingStarted -= SearchBar_OnEditingStarted;
    }

    protected override void ApplyBindings()
    {
        base.ApplyBindings();

        var set = this.CreateBindingSet<ProductSearchViewController, ProductSearchViewModel>();

        // The text field, the bar's Text and the controller's SearchText are all bound to
        // vm.SearchText.
        set.Bind(SearchBar.SearchTextField).For("Text").To(vm => vm.SearchText);
        set.Bind(SearchBar.SearchTextField).For(v => v.BindTouchUpInside()).To(vm => vm.SearchButtonCommand);
        set.Bind(SearchBar).For(v => v.BindCancelButtonClicked()).To(vm => vm.CloseCommand);

        set.Bind(this).For(v => v.AffirmPromotionDisplay).To(vm => vm.AffirmPromotionDisplay).OneWay();

        // These feed the write-only properties read in ViewDidAppear.
        set.Bind(this).For("SearchText").To(vm => vm.SearchText);
        set.Bind(this).For("HideKeyboard").To(vm => vm.HideKeyboard);

        set.Bind(SearchBar).For(v => v.Text).To(vm => vm.SearchText);

        set.Apply();
    }

    /// <summary>
    /// Builds the promotion page for amount e.Value in a host controller with a close button; the
    /// page and the host are locals, captured by the close handler.
    /// </summary>
    private void AffirmPromotionDisplay_Requested(object? sender, MvxValueEventArgs<double> e)
    {
        var promoPage = new AffirmPromotionWebViewController(Theme.EnvironmentSettingValue(".AffirmUrl"), Theme.EnvironmentSettingValue(".AffirmPublicKey"), ConfigurationManager.AppSettings.AffirmEnvironment, Constants.RuntimeEnvironment, Constants.AffirmMerchantCode, SettingsStateManager.SessionCountrySettings.CurrencyCode, e.Value);
        var promoController = new UIViewController();

        promoController.View.AddSubview(promoPage);
        _ = promoPage.FillInParent(promoController.View);

        promoController.ModalPresentationStyle = UIModalPresentationStyle.OverFullScreen;
        promoController.View.BackgroundColor = UIColor.White.ColorWithAlpha(0.9f);

        // On success only the code is stored; no further view opens.
        promoPage.OnPromoSuccessful = OnAffirmPromotionSuccess;

        var barButton = new UIBarButtonItem(UIImage.FromBundle("IconDrawerClose"), UIBarButtonItemStyle.Plain, (_, _) =>
        {
            promoPage.RemoveFromSuperview();
            promoController.DismissViewController(true, null);
        });
        promoController.NavigationItem.LeftBarButtonItem = barButton;

        var promotionNavigation = new UINavigationController(promoController);
        promotionNavigation.NavigationBar.SetBackgroundImage(UIImage.FromBundle("NavigationBackground"), UIBarMetrics.Default);

        // The view model receives the navigation controller through ShareText rather than this
        // controller presenting it.
        ViewModel.ShareText(promotionNavigation);
    }
    /// <summary>
    /// Dismisses the controller the page passes back, without animation.
    /// </summary>
    private void OnAffirmPromotionSuccess(NSAttributedString attrPromoString, NSString promoString, UIViewController controller, NSError error)
    {
        ViewModel.AffirmProductPromoCode = promoString?.ToString();
        controller.DismissViewController(false, null);
    }

    public void DidFailWithError(AffirmBaseWebViewController webViewController, NSError error)
    {
          var view = new ErrorViewController("");
        var navigationView = new UINavigationController(view);

        navigationView.View.BackgroundColor = UIColor.White.ColorWithAlpha(0.7f);
        view.View.BackgroundColor = UIColor.Clear;
        webViewController.View.BackgroundColor = UIColor.White.ColorWithAlpha(0.7f);

        // The cast to object lets the type pattern test for the promotion page class; other web
        // views get the colour changes only.
        switch ((object)webViewController)
        {
            case AffirmPromotionWebViewController:

              TempWebView.RemoveFromSuperview();
              navigationView.View.FillInParent(TempWebView);
                break;
        }
    }

    /// <summary>
    /// Each typed change is handed to the view model, which searches once typing pauses.
    /// </summary>
    [Export("searchBar:textDidChange:")]
    public void TextChanged(UISearchBar searchBar, string searchText)
    {
        // A null text is sent as an empty string, and nothing is sent when the view model or its
        // observer is null.
        ViewModel?.TextChangedObserver?.OnNext(searchText ?? string.Empty);
    }

    /// <summary>
    /// The keyboard's search key submits the typed text.
    /// </summary>
    [Export("searchBarSearchButtonClicked:")]
    public void SearchButtonClicked(UISearchBar searchBar)
    {
        // Skipped when ViewModel is null.
        ViewModel?.SearchButtonCommand.Execute(searchBar.Text);
    }

    /// <summary>
    /// Only a text-field sender that already holds text gives up focus; any other sender is
    /// ignored.
    /// </summary>
    private void SearchBar_OnEditingStarted(object? sender, EventArgs e)
    {
        if(sender is UITextField textField)
        {
            if (textField.HasText)
            {
                textField.ResignFirstResponder();
            }
        }
    }
}
