/*
 * A generic store locator base: a results table with a search bar, created in ViewDidLoad, set as
 * its header. A search reaches the view model's SearchResults when the bar's search button is
 * pressed or when editing ends, while typing only records the text locally. ApplyBindings binds
 * location, search text and the back-button flag into write-only properties and hides the table
 * while the list is empty. It then calls the ApplyBindings(set) hook before Apply, so subclasses
 * add to the same binding set. Each time the view appears, it sets the titles and the app-wide
 * navigation bar tint.
 */
using Foundation;
using Ralmevik.Core.Extensions;
using Ralmevik.Core.Services.Localization;
using Ralmevik.Core.ViewModels.StoreLocator;
using Ralmevik.Core.Tools;
using Ralmevik.iOS.CustomControls;
using Ralmevik.iOS.Tools.Constraints;
using Ralmevik.iOS.Tools.Style;
using Ralmevik.iOS.View.Base;
using Microsoft.Maui;
using Microsoft.Maui.Devices.Sensors;
using MvvmCross.Binding.BindingContext;
using UIKit;
using CoreLocation;

namespace Ralmevik.iOS.Views.Base;

public abstract partial class BaseStoreLocatorViewController<TViewModel> : BaseListViewController<TViewModel> , IUISearchBarDelegate, IUIBarPositioningDelegate, IUISearchControllerDelegate where TViewModel : BaseStoreLocatorListViewModel
{
    UISearchBar _searchBar;
    Location _currentLocation;
    string _searchText;
    bool _showsBackButton;

    protected abstract UIView SearchBarView { get; }
    protected abstract UIView SearchView { get; }

    /// <summary>
    /// Stores the bar and subscribes to its cancel, search and text events. Text changes update
    /// only the local _searchText, not the view model.
    /// </summary>
    UISearchBar SearchBar
    {
        set
        {
            _searchBar = value;

            _searchBar.CancelButtonClicked += (sender, e) => CancelButtonClicked(_searchBar);
            _searchBar.SearchButtonClicked += (sender, e) => SearchButtonClicked(_searchBar);

            _searchBar.TextChanged += (sender, e) =>
            {
                SearchText = e.SearchText;
            };
        }
    }

    /// <summary>
    /// Virtual so that subclasses can react to the bound location. Overrides should call base to
    /// keep _currentLocation current.
    /// </summary>
    protected virtual Location CurrentLocation
    {
        set
        {
            _currentLocation = value;
        }
    }

    string SearchText
    {
        set
        {
            _searchText = value;
        }
    }

    bool ShowsBackButton
    {
        set
        {
            _showsBackButton = value;
        }
    }

    public BaseStoreLocatorViewController(string controllerName) : base(controllerName)
    {
    }

    /// <summary>
    /// Sets the appearance proxy, which affects navigation bars styled after this call across the
    /// app, not just this screen's bar.
    /// </summary>
    public void UpdateNavBar()
    {
        UINavigationBar.Appearance.BarTintColor = StyleConstants.Colors.LightBlue;
    }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
        // Hidden from the start. After this, only the IsEmpty binding changes the table's
        // visibility here.
        TableView.Hidden = true;
        // The search bar heads the results table.
        SearchBar = new UISearchBar();
        TableView.TableHeaderView = _searchBar;
    }

    public override void ViewWillDisappear(bool animated)
    {
        base.ViewWillDisappear(animated);
    }

    public override void ViewWillAppear(bool animated)
    {
        base.ViewWillAppear(animated);
    }

    public override void ViewDidAppear(bool animated)
    {
        base.ViewDidAppear(animated);

        Title = Strings.StoreLocatorTitle;
        // Title takes the static string, while ViewModelTitle takes the localization service's
        // current lookup for the same key.
        ViewModelTitle.Title = LocalizationService.Current[AppStrings.StoreLocatorTitle];
        UpdateViewBindings();
        UpdateNavBar();
    }

    [Export("searchBarSearchButtonClicked:")]
    public virtual void SearchButtonClicked(UISearchBar searchBar)
    {
        // Passes the bar's current text, not the stored _searchText, to the view model.
        ViewModel.SearchResults(searchBar.Text);
    }

    [Export("updateSearchResultsForSearchController:")]
    public virtual void UpdateSearchResultsForSearchController(UISearchController searchController)
    {
        
    }

    [Export("searchBarTextDidEndEditing:")]
    public virtual void OnEditingStopped(UISearchBar searchBar)
    {
        // Ending editing runs the same search as the search button.
        ViewModel.SearchResults(searchBar.Text);
    }

    /// <summary>
    /// Empty here, so on cancel the bar's text, the list and the view model are left as they are.
    /// </summary>
    [Export("searchBarCancelButtonClicked:")]
    public virtual void CancelButtonClicked(UISearchBar searchBar)
    {

    }

    protected override void ApplyBindings()
    {
        base.ApplyBindings();
        var set = this.CreateBindingSet<BaseListViewController<TViewModel>, TViewModel>();

        set.Bind(this)
           .For(nameof(CurrentLocation))
           .To(vm => vm.CurrentLocation);

        // The results table shows once there are results.
        set.Bind(TableView)
           .For(v => v.Hidden)
           .To(vm => vm.IsEmpty);

        // Seeds the field from the view model before the binding is built, so it already holds the
        // current text.
        _searchText = ViewModel.SearchText;
        set.Bind(this)
           .For(nameof(SearchText))
           .To(vm => vm.SearchText);

        set.Bind(this)
           .For(nameof(ShowsBackButton))
           .To(vm => vm.ShowsBackButton);

        // Runs before Apply, so subclass bindings join this set and are applied together with the
        // ones above.
        ApplyBindings(set);

        set.Apply();
    }

    /// <summary>
    /// Subclasses that override this should call base to keep the ViewTitle binding.
    /// </summary>
    protected virtual void ApplyBindings(MvvmCross.Binding.BindingContext.MvxFluentBindingDescriptionSet<BaseListViewController<TViewModel>, TViewModel> set)
    {
        set.Bind(this)
           .For(v => v.ViewModelTitle)
           .To(vm => vm.ViewTitle);
    }
}
