/*
 * Holds the state of a search-bar row: a title, icon visibility flags, an image source and cart
 * badge values, each pushed to bound views through RaiseAndSetIfChanged. The constructor wires
 * four taps. The search bar and back button get commands built here that await OnSearchClicked and
 * OnBackClicked. The cart and microphone icons use commands passed in by the caller. The two
 * Func<Task> callbacks can be set but never read back through their properties.
 */
using MvvmCross.Commands;
using System;
using System.Threading.Tasks;

namespace Ralmevik.Core.ViewModels.Cells
{
    public partial class CustomSearchBarTableViewCellModel : BaseCellViewModel
    {
        /// <summary>
        /// The only constructor assigns Title from its argument, so this default is replaced on
        /// every construction, even when that argument is null.
        /// </summary>
        private string _title = "Search...";
        private bool _backArrowVisible;
        private bool _searchImageVisible;
        private string _imageSource;
        private bool _cartIconVisible;
        private bool _searchbarVisible;
        private bool _notificationIconVisible;
        private IMvxCommand _searchBarCommand;
        private IMvxAsyncCommand _viewCartCommand;
        private MvvmCross.Commands.MvxAsyncCommand _onBackButtonClickCommand;
        private Func<Task> _onBackButtonClicked;
        private Func<Task> _onSearhBarTapped;
        private int _cartItemCount;
        private bool _cartBadgeVisible;
        private string _badgeCount;
        private IMvxAsyncCommand _micSearchCommand;

        public string Title { get => _title; set => RaiseAndSetIfChanged(ref _title, value); }
        public bool BackArrowVisible { get => _backArrowVisible; set => RaiseAndSetIfChanged(ref _backArrowVisible, value); }
        public bool SearchImageVisible { get => _searchImageVisible; set => RaiseAndSetIfChanged(ref _searchImageVisible, value); }
        public string ImageSource { get => _imageSource; set => RaiseAndSetIfChanged(ref _imageSource, value); }
        public bool CartIconVisible { get => _cartIconVisible; set => RaiseAndSetIfChanged(ref _cartIconVisible, value); }
        public bool SearchbarVisible { get => _searchbarVisible; set => RaiseAndSetIfChanged(ref _searchbarVisible, value); }
        public bool NotificationIconVisible { get => _notificationIconVisible; set => RaiseAndSetIfChanged(ref _notificationIconVisible, value); }
        public IMvxCommand SearchBarCommand => _searchBarCommand;
        public IMvxAsyncCommand ViewCartCommand => _viewCartCommand;
        public MvxAsyncCommand OnBackButtonClickCommand => _onBackButtonClickCommand;
        /// <summary>
        /// Write-only and private, so only this class can replace the back callback;
        /// OnSearchBarTapped below is public, so callers can swap the search callback after
        /// construction.
        /// </summary>
        private Func<Task> OnBackButtonClicked { set => _onBackButtonClicked = value; }
        public Func<Task> OnSearchBarTapped { set => _onSearhBarTapped = value; }
        public int CartItemCount { get => _cartItemCount; set => RaiseAndSetIfChanged(ref _cartItemCount, value); }
        public bool CartBadgeVisible { get => _cartBadgeVisible; set => RaiseAndSetIfChanged(ref _cartBadgeVisible, value); }
        public string BadgeCount { get => _badgeCount; set => RaiseAndSetIfChanged(ref _badgeCount, value); }
        public IMvxAsyncCommand MicSearchCommand { get => _micSearchCommand; }



        public CustomSearchBarTableViewCellModel(int cartItemCount, string Searchtitle, Func<Task> onSearchBarTapped, Func<Task> onBackButtonClicked, string image, IMvxAsyncCommand viewCartIconCommand, IMvxAsyncCommand micSearchIconCommand,bool cartIconVisibility = true, bool notificationIconVisibility = true, bool searchbarVisibility = true)
        {
            Title = Searchtitle;

            OnSearchBarTapped = onSearchBarTapped;
            OnBackButtonClicked = onBackButtonClicked;
            ImageSource = image;

            // Each tap awaits OnSearchClicked; SearchBarCommand has no setter, so this one command
            // instance lasts as long as the cell.
            _searchBarCommand = new MvxCommand(async () =>
            {
               await OnSearchClicked();
            });

            // The caller's command is exposed as given; this class neither wraps nor replaces it.
            _viewCartCommand = viewCartIconCommand;

            // Same pattern as the search command: each back tap awaits OnBackClicked through a
            // command fixed at construction.
            _onBackButtonClickCommand = new MvxAsyncCommand(async () =>
            {
                await OnBackClicked();
            });
            // Written to the field rather than through SearchbarVisible, so no property-change
            // notification is raised for it during construction, unlike the two flags below.
            _searchbarVisible = searchbarVisibility;
            CartIconVisible = cartIconVisibility;
            NotificationIconVisible = notificationIconVisibility;
            _micSearchCommand = micSearchIconCommand;
        }
    }
}
