/*
 * Shows a store list for pickup as a modal screen wrapped in a navigation controller. Its
 * storyboard outlets go to the base store-locator controller through overriding properties, and
 * the base works on them. Rows of PickupStoreCellViewModel are drawn by PickupStoreTableViewCell.
 * Cancelling a search empties the search bar and reloads the list through the view model.
 */
using System;
using System.Collections.Generic;
using CoreGraphics;
using Foundation;
using Ralmevik.Core.ViewModels.StoreLocator;
using Ralmevik.iOS.Tools.Constants;
using Ralmevik.iOS.Tools.Converters;
using Ralmevik.iOS.Tools.Extensions;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.Tools.Views;
using Ralmevik.iOS.Tools.Views.Cells;
using Ralmevik.iOS.Views.Base;
using Ralmevik.iOS.View.Base;
using MvvmCross.Platforms.Ios.Binding;
using MvvmCross.Platforms.Ios.Binding.Views;
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using UIKit;

namespace Ralmevik.iOS.Views.StoreLocator;

[MvxModalPresentation(WrapInNavigationController = true)]
[Register(nameof(PickupLocatorViewController))]
public class PickupLocatorViewController : BaseStoreLocatorViewController<PickupLocatorViewModel>
{
    /// <summary>
    /// Outlets connected by name from the designer file.
    /// </summary>
    [Outlet]
    private UIView SearchBarContainerView { get; set; }
    [Outlet]
    private UITableView StoresTableView { get; set; }
    /// <summary>
    /// Both search properties return the same container, so the base sees one view as both the
    /// search bar and the search area.
    /// </summary>
    protected override UIView SearchBarView => SearchBarContainerView;
    protected override UIView SearchView => SearchBarContainerView;
    public override UITableView TableView => StoresTableView;

    public override void ViewWillAppear(bool animated)
    {
        base.ViewWillAppear(animated);
        // Hides the wrapping navigation controller's bar each time the screen appears; the type
        // check skips this when the parent is not a navigation controller.
        if (ParentViewController is UINavigationController navigation)
            navigation.NavigationBar.Hidden = true;
    }

    public override IEnumerable<ICellMapping> ViewModelMappings => new List<ICellMapping>
    {
        new CellMapping<PickupStoreCellViewModel, Ralmevik.iOS.Views.Cells.PickupStoreTableViewCell>()
    };

    /// <summary>
    /// The Export name ties this method to UISearchBarDelegate's cancel selector, so UIKit calls it
    /// when Cancel is tapped.
    /// </summary>
    [Export("searchBarCancelButtonClicked:")]
    public override void CancelButtonClicked(UISearchBar searchBar)
    {
        // The text is emptied before the reload, so the bar already shows no query when the
        // command runs; the command gets no parameter.
        searchBar.Text = string.Empty;
        ViewModel.ReloadCommand.Execute(null);
    }

    #region Memory Managment
    private void ReleaseDesignerOutlets()
    {
    }
    #endregion
}
