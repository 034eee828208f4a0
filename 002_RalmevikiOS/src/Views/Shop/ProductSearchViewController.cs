using System;
using System.Collections.Generic;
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
/// submitted text goes back to the screen that opened the search.
/// </summary>
[MvxModalPresentation(WrapInNavigationController = true)]
public class ProductSearchViewController : BaseListViewController<ProductSearchViewModel>, IUISearchBarDelegate,
    IUIBarPositioningDelegate, IUIGestureRecognizerDelegate, IUITextFieldDelegate
{
    private string _searchText;
    private bool _hideKeyboard;
    private UITextField searchTextField;
    private UIView searchView;

    public ProductSearchViewController()
    {
        SearchBar = new UISearchBar();
        // Typing and the keyboard's search key reach this controller (TextChanged,
        // SearchButtonClicked below).
        SearchBar.Delegate = this;
        // Its Cancel closes the search (bound to CloseCommand).
        SearchBar.ShowsCancelButton = true;
    }

    public string SearchText { set => _searchText = value; }
    public bool HideKeyboard { set => _hideKeyboard = value; }

    public UISearchBar SearchBar { get; }

    public override IEnumerable<ICellMapping> ViewModelMappings => new ICellMapping[]
    {
        new CellMapping<SuggestionCellViewModel>(nameof(SuggestionTableViewCell), UINib.FromName(nameof(SuggestionTableViewCell), NSBundle.MainBundle)),
        new CellMapping<TextHeaderCellViewModel>(nameof(TextHeaderTableViewCell), UINib.FromName(nameof(TextHeaderTableViewCell), NSBundle.MainBundle))
    };

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
        // The tap does not cancel touches, so rows still get selected while the tap goes through
        // this controller as delegate.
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
        SearchBar.BecomeFirstResponder();
        // Paired with the unsubscribe in ViewWillDisappear so reappearing never doubles the
        // handler.
        SearchBar.OnEditingStarted += SearchBar_OnEditingStarted;
    }

    /// <summary>
    /// If a search text was passed in, fills the bar and runs the search once, when the command
    /// allows it.
    /// </summary>
    public override void ViewDidAppear(bool animated)
    {

        if (!string.IsNullOrEmpty(_searchText))
        {
            SearchBar.Text = _searchText;
            if (ViewModel?.SearchButtonCommand != null && ViewModel.SearchButtonCommand.CanExecute(_searchText))
            {
                ViewModel.SearchButtonCommand.Execute(_searchText);
            }
        }
        // With HideKeyboard set, the keyboard is closed.
        if (_hideKeyboard)
        {
            SearchBar.ResignFirstResponder();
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

        set.Bind(SearchBar).For(nameof(UISearchBar.CancelButtonClicked)).To(vm => vm.CloseCommand);

        set.Bind(this).For("SearchText").To(vm => vm.SearchText);

        // The bar's text is bound to SearchText.
        set.Bind(SearchBar).For(v => v.Text).To(vm => vm.SearchText);

        set.Apply();
    }

    /// <summary>
    /// Each typed change is handed to the view model, which searches once typing pauses.
    /// </summary>
    [Export("searchBar:textDidChange:")]
    public void TextChanged(UISearchBar searchBar, string searchText)
    {
        ViewModel?.TextChangedObserver?.OnNext(searchText ?? string.Empty);
    }

    /// <summary>
    /// The keyboard's search key submits the typed text.
    /// </summary>
    [Export("searchBarSearchButtonClicked:")]
    public void SearchButtonClicked(UISearchBar searchBar)
    {
        ViewModel?.SearchButtonCommand.Execute(searchBar.Text);
    }

    /// <summary>
    /// Only fires for a UITextField sender; for other senders it does nothing.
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
