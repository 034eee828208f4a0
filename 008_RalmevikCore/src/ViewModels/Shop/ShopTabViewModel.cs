/*
 * Shop tab: each time the view appears it reloads the shop categories into a header followed by
 * one cell per category. Selecting a category, or a deep link, opens the product list with a
 * category, brand or text search. A deep link given to Prepare is kept until the view has appeared
 * and is handled once, then cleared. A best-seller deep link looks up the category by name instead
 * of by id.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO.Salesforce;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels.Shop
{
    public class ShopTabViewModel : BaseProductSearchViewModel, IMvxViewModel<ShopDeepLinkParameter>
    {
        public override bool HandleSelection => true;
        public ShopTabViewModel(IAggregatedServices services) : base(services)
        {
            ViewTitle = Strings.ShopRalmevik;
        }

        /// <summary>
        /// Static, so a parameter prepared on one instance is seen by every instance until
        /// ViewAppeared clears it.
        /// </summary>
        static ShopDeepLinkParameter _deepLink;
        public void Prepare(ShopDeepLinkParameter parameter)
        {
            _deepLink = parameter;
        }

        /// <summary>
        /// Reloads the categories every time the view appears, not only the first time.
        /// </summary>
        public override async void ViewAppearing()
        {
            base.ViewAppearing();
            await LoadDataAsync();
        }

        Task LoadDataAsync()
        {
            return GetFromApi(async () =>
            {
                var categories = await ShopService.GetShopCategoriesAsync();
				// The header always comes first, so category cells start at list position 1.
				var items = new List<BaseCellViewModel>
                {
                    new TextHeaderCellViewModel(Strings.ShopByCategory, 17, Color.White, TextAlignment.Center, TextStyleEnum.Bold)
                };
				items.AddRange(categories.Select(s => new CategoryCellViewModel(s)));

                ListItems = items.ToObservableCollection();

                // The store name is bound only after the category list is in place, inside the
                // same API call.
                await BindStoreName();
            });
        }

        public override async void ViewAppeared()
        {
            base.ViewAppeared();
            // The link is cleared only after its handling finishes, so a second appearance during
            // that await would handle it again.
            if (_deepLink != null)
            {
                await HandleDeepLinkAsync();
                _deepLink = null;
            }
        }

        /// <summary>
        /// Category cells open a category search; every other item goes to the base handler.
        /// </summary>
        public override Task ItemSelectedAsync(BaseCellViewModel item)
        {
            if (item is CategoryCellViewModel categoryItem)
            {
                AnalyticsService.TrackEvent("Click", AnalyticsHelper.CategoryEvent);
                return NavigationService.Navigate<ProductsListViewModel, ProductSearchParamter>(ProductSearchParamter.CategorySearch(categoryItem.Category));
            }

            return base.ItemSelectedAsync(item);
        }

        Task HandleDeepLinkAsync()
        {
            // Unknown search types finish at once and do nothing.
            switch (_deepLink.DeepLinkSearchType)
            {
                case SearchSuggestionEnum.Category:
                    return OnCategorySuggestionSelected(_deepLink.DeepLinkSearchQuery);
                case SearchSuggestionEnum.Brand:
                    return OnBrandSuggestionSelected(_deepLink.DeepLinkSearchQuery);
                case SearchSuggestionEnum.Text:
                    return OnTextSuggestionSelected(_deepLink.DeepLinkSearchQuery);
                default:
                    return Task.CompletedTask;
            }
        }

        protected override Task OnCategorySuggestionSelected(string categoryId)
        {
            return GetFromApi(async () =>
            {
                Category category = null;

                // The best-seller flag ignores the id and picks the first category whose
                // lowercased name contains "best sellers".
                if (_deepLink?.BestSeller ?? false)
                {
                    var categories = await ShopService.GetShopCategoriesAsync();
                    category = categories.FirstOrDefault(c => c.Name.ToLower().Contains("best sellers"));
                }
                else
                {
                    category = await ShopService.GetCategoryAsync(categoryId);
                }

                // No matching category means no navigation and no message.
                if (category == null)
                    return;

                await NavigationService.Navigate<ProductsListViewModel, ProductSearchParamter>(ProductSearchParamter.CategorySearch(category));
            });               
        }

        /// <summary>
        /// Free text goes straight to a query search without an API call.
        /// </summary>
        protected override Task OnTextSuggestionSelected(string query)
        {
            return NavigationService.Navigate<ProductsListViewModel, ProductSearchParamter>(ProductSearchParamter.QuerySearch(query));
        }

        protected override Task OnBrandSuggestionSelected(string brandName)
        {
            return NavigationService.Navigate<ProductsListViewModel, ProductSearchParamter>(ProductSearchParamter.BrandSearch(brandName));
        }
    }
}
