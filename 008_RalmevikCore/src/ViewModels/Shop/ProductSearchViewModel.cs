/*
 * Drives a product search screen that turns typed text into suggestion lists and returns the
 * picked suggestion to the screen that opened it. Typed text enters through TextChangedObserver,
 * is throttled and de-duplicated in the constructor's pipeline, and reaches PerformSearchAsync,
 * which fetches suggestions and rebuilds ListItems through PopulateView. Selecting a product opens
 * its detail page; selecting any other suggestion, or pressing the search button with text, saves
 * that suggestion and closes with it as the result. The _handleTextChanged flag is shared state:
 * once the text subscription is disposed in ViewDestroy, every later search call returns without
 * doing anything.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Services;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Ralmevik.Core.ViewModels.Shop
{
    public class ProductSearchViewModel : BaseListViewModel, IMvxViewModelResult<SearchSuggestion>
    {
        private string _searchText;
        /// <summary>
        /// A single loading cell instance, reused as the sole list item while a long query is in
        /// flight.
        /// </summary>
        private readonly LoadMoreCellViewModel _loadingCell = new LoadMoreCellViewModel();
        private IMvxAsyncCommand<string> _performSearchCommand;
        private IMvxAsyncCommand _closeCommand;
        private IMvxAsyncCommand<string> _searchButtonCommand;
        /// <summary>
        /// Kept so that ViewDestroy can end the throttled text pipeline; disposing it is what
        /// clears _handleTextChanged.
        /// </summary>
        private readonly IDisposable _textChangedSubscription;
        /// <summary>
        /// Gates PerformSearchAsync for both typed text and PerformSearchCommand; it starts true
        /// and is only set false by the pipeline's dispose action.
        /// </summary>
        private bool _handleTextChanged = true;
        private readonly MvxInteraction<double> _affirmPromotionDisplay = new MvxInteraction<double>();
        private string _affirmProductPromoCode;

        public string SearchText
        {
            get => _searchText;
            set => SetProperty(ref _searchText, value);
        }

        public override bool HandleSelection => true;

        public IMvxAsyncCommand<string> PerformSearchCommand => _performSearchCommand ??= new MvxAsyncCommand<string>(PerformSearchAsync);

        public IMvxAsyncCommand CloseCommand => _closeCommand ??= new MvxAsyncCommand(() => NavigationService.Close(this));

        public IMvxAsyncCommand<string> SearchButtonCommand => _searchButtonCommand ??= new MvxAsyncCommand<string>(OnSearchButtonClickedAsync);

        public IObserver<string> TextChangedObserver { get; private set; }

        /// <summary>
        /// A search opened with a text runs at once, so the keyboard is not needed.
        /// </summary>
        public bool HideKeyboard => !string.IsNullOrEmpty(SearchText);

        /// <summary>
        /// The view's Affirm promotion for a price; the suggestions the search builds ask for none.
        /// </summary>
        public IMvxInteraction<double> AffirmPromotionDisplay => _affirmPromotionDisplay;

        /// <summary>The promotion code the Affirm page gave back, or null.</summary>
        public string AffirmProductPromoCode
        {
            get => _affirmProductPromoCode;
            set => SetProperty(ref _affirmProductPromoCode, value);
        }

        /// <summary>
        /// When set, ViewDestroy cancels it if the screen finishes before the task has completed.
        /// </summary>
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public ProductSearchViewModel(IAggregatedServices aggregatesServices) : base(aggregatesServices)
        {
            // Observable.Create runs this delegate when the Throttle chain subscribes below, so
            // TextChangedObserver is assigned during construction.
            var textChangedObservable = Observable.Create<string>(observer =>
            {
                TextChangedObserver = observer;
                // Runs when the subscription is disposed, which turns all later searches into
                // no-ops.
                return () => _handleTextChanged = false;
            });

            // Only text that stays unchanged for 300 ms is passed on, and it is dropped if it
            // equals the last text passed on, so typing "shoe" quickly and pausing starts one
            // search.
            _textChangedSubscription = textChangedObservable
                .Throttle(TimeSpan.FromMilliseconds(300))
                .DistinctUntilChanged()
                .Subscribe(text => PerformSearchAsync(text));
        }

        public override async Task Initialize()
        {
            await base.Initialize();
            // An empty query loads the initial list without showing the loading cell, because its
            // length is zero.
            await PerformSearchAsync(string.Empty);
        }

        public override async Task ItemSelectedAsync(BaseCellViewModel item)
        {
            // Headers are only labels, so tapping one does nothing.
            if (item is TextHeaderCellViewModel header)
            { 
                return;
            }
            // Every cell other than a header is expected to be a suggestion cell; any other cell
            // type makes this cast throw.
            var selectedItemCell = (SuggestionCellViewModel)item;
            var suggestion = selectedItemCell.Suggestion;

            // The suggestion is saved before navigating or closing, so it is stored whichever
            // branch is taken.
            await ShopService.SaveSearchSuggestionAsync(suggestion);

            if (suggestion.SuggestionType == SearchSuggestionEnum.Product)
            {
                var productDetailParams = new ProductDetailParameter
                {
                    ProductId = suggestion.Id,
                    ShowCartButton = true
                };
                // Opens the detail page without closing the search, so the user can come back to
                // the results.
                await NavigationService.Navigate<ProductDetailViewModel, ProductDetailParameter>(productDetailParams);
                return;
            }

            // Category, brand, text and recent suggestions end the search and are handed back as
            // the view model's result.
            await NavigationService.Close(this, suggestion);
        }

        private Task PerformSearchAsync(string searchQuery)
        {
            if (!_handleTextChanged)
            {
                return Task.CompletedTask;
            }

            return GetFromApi(async () =>
            {
                // Only queries longer than three characters swap in the loading cell: "shoe" shows
                // it, while "abc" keeps the current list until the response arrives.
                if (searchQuery.Length > 3)
                    ListItems = new ObservableCollection<BaseCellViewModel> { _loadingCell };

                var searchSuggestion = await ShopService.GetSearchSuggestionsAsync(searchQuery);
                PopulateView(searchSuggestion);
            });
        }

        private async Task OnSearchButtonClickedAsync(string searchQuery)
        {
            // Null or empty text is ignored, so the screen stays open.
            if (string.IsNullOrEmpty(searchQuery)) return;

            // Free text becomes a Text suggestion with a new random id, so that it can be saved
            // and returned like a picked suggestion.
            var searchSuggestion = new SearchSuggestion
            {
                Id = Guid.NewGuid().ToString(), //No id because this is a custom string
                Name = searchQuery,
                SuggestionType = SearchSuggestionEnum.Text
            };

            await ShopService.SaveSearchSuggestionAsync(searchSuggestion);
            await NavigationService.Close(this, searchSuggestion);
        }

        /// <summary>
        /// Populates the view with the backend response.
        /// The suggestions section will only populate if recentSearches is null
        /// </summary>
        /// <param name="searchSuggestion">The search suggestion backend response</param>
        private void PopulateView(SearchSuggestionModel searchSuggestion)
        {
            var view = new List<BaseCellViewModel>();
            // A non-null RecentSearches list takes precedence over the suggestion groups, even
            // when it is empty.
            if (searchSuggestion.RecentSearches != null)
            {
                if (searchSuggestion.RecentSearches.Any()) //Add the recent searches to the view
                {
                    view.AddRange(GetSuggestionGroup(searchSuggestion.RecentSearches, Strings.RecentSearches));
                }
                else //No Recent Searches. Add a text header
                {
                    view.Add(CreateHeaderCell(Strings.NoRecentSearches));
                }
            }
            else //No recent searches. Populate the view with the suggestions
            {
                var productSuggestions = searchSuggestion.Suggestions.ProductSuggestions?.Products;
                var categorySuggestions = searchSuggestion.Suggestions.CategorySuggestions?.Categories;
                var brandsSuggestions = searchSuggestion.Suggestions.BrandSuggestions?.Brands;

                // Each group is added only when it has items, so a response with two products and
                // no categories or brands gives one header followed by two cells.
                view.AddRange(GetSuggestionGroup(productSuggestions, Strings.Products));
                view.AddRange(GetSuggestionGroup(categorySuggestions, Strings.Categories));
                view.AddRange(GetSuggestionGroup(brandsSuggestions, Strings.Brands));
            }
            
            ListItems = new ObservableCollection<BaseCellViewModel>(view);
        }

        /// <summary>
        /// Create a list of suggestions based on the collection. The first item is the header text
        /// </summary>
        /// <param name="suggestions">Collection of suggestions</param>
        /// <param name="header">Header text</param>
        private static List<BaseCellViewModel> GetSuggestionGroup<T>(List<T> suggestions, string header)
        {
            // Null and empty collections both yield no cells, and no header either.
            if (suggestions.IsNullOrEmpty()) return new List<BaseCellViewModel>();
            
            // Each element is converted by CreateSuggestion, so the same method serves products,
            // categories, brand strings and recent searches.
            var cells = suggestions.Select(s => new SuggestionCellViewModel(CreateSuggestion(s))).Cast<BaseCellViewModel>().ToList();
            cells.Insert(0, CreateHeaderCell(header));

            return cells;
        }

        /// <summary>
        /// Create a base suggestion model out of any of the three Salesforce suggestion models
        /// </summary>
        /// <param name="suggestion">The suggestion model to conver to a base suggestion</param>
        private static SearchSuggestion CreateSuggestion(object suggestion)
        {
            SearchSuggestion baseSuggestion = new SearchSuggestion();
        
            if (suggestion is SuggestedProduct product)
            {
                baseSuggestion.Id = product.ProductId;
                baseSuggestion.Name = product.ProductName;
                baseSuggestion.SuggestionType = SearchSuggestionEnum.Product;
            }
            else if (suggestion is SuggestedCategory category)
            {
                baseSuggestion.Id = category.Id;
                baseSuggestion.Name = category.Name;
                baseSuggestion.SuggestionType = SearchSuggestionEnum.Category;
            }
            else if (suggestion is string brand)
            {
                // Brand strings have no id of their own, so each conversion gives the brand a
                // fresh random id.
                baseSuggestion.Id = Guid.NewGuid().ToString();
                baseSuggestion.Name = brand;
                baseSuggestion.SuggestionType = SearchSuggestionEnum.Brand;
            }
            else //Recent suggestion. This class matches the suggestion model. Just return it
            {
                // Any other element is cast as it is, so a collection of any other type throws
                // InvalidCastException here.
                baseSuggestion = (SearchSuggestion)suggestion;
            }
            return baseSuggestion;
        }

        private static TextHeaderCellViewModel CreateHeaderCell(string title)
        {
            // Every section header shares this styling, so changing it here changes all the
            // groups.
            return new TextHeaderCellViewModel(title, 17, Color.Black, TextAlignment.LeftAndCenterVertical, TextStyleEnum.Semibold);
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // Cancels only when the screen is finishing and the completion source has not yet
            // completed, which avoids touching a task that has already finished.
            if (viewFinishing && CloseCompletionSource != null &&
                !CloseCompletionSource.Task.IsCompleted &&
                !CloseCompletionSource.Task.IsFaulted)
            {
                CloseCompletionSource?.TrySetCanceled();
            }
            if (viewFinishing)
                _textChangedSubscription?.Dispose();
            base.ViewDestroy(viewFinishing);
        }
    }
}
