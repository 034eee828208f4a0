/*
 * Shows address suggestions as a list headed by a search bar and reruns the view model's search
 * whenever the bar's text changes. The constructor creates the search controller. ViewDidLoad puts
 * its bar above the table and hooks TextChanged, which leads to
 * UpdateSearchResultsForSearchController and from there to PerformSearchCommand with the bar's
 * text. While the screen is up, the window tint is white and the parent controller is set to a
 * form sheet. As it leaves, the tint returns to the primary color and the parent to a page sheet.
 */
using MvvmCross.Platforms.Ios.Presenters.Attributes;
using UIKit;
using MvvmCross.ViewModels;
using Ralmevik.iOS.Helpers;
using System.Collections.Generic;
using Foundation;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.iOS.Tools.Helpers;
using Ralmevik.iOS.View.Base;
using CoreGraphics;
using Ralmevik.Core.Helpers;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.iOS.Tools.Controls;

namespace Ralmevik.iOS.Account
{
    [MvxChildPresentation]
    public class AddressSuggestionViewController : BaseListViewController<AddressSuggestionViewModel>, IUISearchBarDelegate
    {
        private readonly UISearchController _searchController;

        public UISearchController SearchController => _searchController;

        public override IEnumerable<ICellMapping> ViewModelMappings => new ICellMapping[]
        {
            new CellMapping<Ralmevik.Core.ViewModels.Cells.LocationSuggestionCellViewModel, Ralmevik.iOS.Views.Cells.LocationSuggestionTableViewCell>()
        };

        public AddressSuggestionViewController()
        {
            // A null results controller means there is no separate results view, so the
            // suggestions appear in this controller's own table.
            _searchController = new UISearchController((UIViewController)null);

            // Keeps the table from running under the navigation bar.
            EdgesForExtendedLayout = UIRectEdge.None;
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            _searchController.SearchBar.SearchBarStyle = UISearchBarStyle.Default;
            // The search bar heads the suggestions; each change of its text searches again.
            TableView.TableHeaderView = _searchController.SearchBar;
            _searchController.SearchBar.TextChanged += (sender, e) => HandleUpdateSearchResultsForSearchController();
        }

        public override void ViewWillAppear(bool animated)
        {
            base.ViewWillAppear(animated);

            Platform.GetCurrentUIWindow().TintColor = MvvmCross.Plugin.Color.Platforms.Ios.MvxColorExtensions.ToNativeColor(Colors.White);
            
            if (ParentViewController != null)
            {
                ParentViewController.ModalPresentationStyle = UIModalPresentationStyle.FormSheet;
                // Clears any extra safe-area insets set on the parent.
                ParentViewController.AdditionalSafeAreaInsets = UIEdgeInsets.Zero;
            }
        }

        public override void ViewWillDisappear(bool animated)
        {
            base.ViewWillDisappear(animated);

            Platform.GetCurrentUIWindow().TintColor = Constant.RalmevikGeorgianOne;
            
            if (ParentViewController != null)
            {
                ParentViewController.ModalPresentationStyle = UIModalPresentationStyle.PageSheet;
            }
        }

        public override void ViewDidAppear(bool animated)
        {
            base.ViewDidAppear(animated);

            // Lets the search controller present within this controller's context rather than
            // further up the hierarchy.
            DefinesPresentationContext = true;
        }

        /// <summary>
        /// Exported under the Objective-C selector name so the search controller can call it; the
        /// search bar's text is searched for.
        /// </summary>
        [Export("updateSearchResultsForSearchController:")]
        public virtual void UpdateSearchResultsForSearchController(UISearchController searchController)
        {
            // The bar's text goes to the command unchanged, so an empty bar is searched too.
            ViewModel.PerformSearchCommand.Execute(searchController.SearchBar.Text);
        }

        private async void HandleUpdateSearchResultsForSearchController()
        {
            UpdateSearchResultsForSearchController(_searchController);
        }
    }
}
