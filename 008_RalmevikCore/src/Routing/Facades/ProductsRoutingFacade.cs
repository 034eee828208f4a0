/*
 * Turns a product, brand or category deep link into a shop screen. The link kind comes from
 * substrings in the url, and the target comes from a non-blank "id" parameter. A product opens
 * product detail with the cart button shown. A brand or category opens the shop tab with the id
 * used as the search query. Any other url, a missing or blank id, or no registered view model
 * loader leaves the home tab request.
 */
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools.Enums;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralmevik.Core.ViewModels.Shop;
using Ralmevik.Core.ViewModels.Home;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.Routing.Facades
{
    public class ProductsRoutingFacade : IMvxNavigationFacade
    {
        public Task<MvxViewModelRequest> BuildViewModelRequest(string url, IDictionary<string, string> currentParameters)
        {
            var request = new MvxViewModelRequest(typeof(HomeTabViewModel));
            SearchSuggestionEnum? deepLinkEnum = null;
            // The order of these checks matters, because "productcategory" and "productbrand" both
            // contain "product". If the plain "product" check came first, every category or brand
            // link would be treated as a product. The substring test is case-sensitive and can
            // match anywhere in the url.
            if (url.Contains("productcategory"))
            {
                deepLinkEnum = SearchSuggestionEnum.Category;
            }
            else if (url.Contains("productbrand"))
            {
                deepLinkEnum = SearchSuggestionEnum.Brand;
            }
            else if (url.Contains("product"))
            {
                deepLinkEnum = SearchSuggestionEnum.Product;
            }

            if (deepLinkEnum is not null)
            {
                // The id must be present and must not be whitespace. A link such as one containing
                // "productbrand" with no id therefore falls back to the home tab.
                if (currentParameters.TryGetValue("id", out var entityID) &&
                   !string.IsNullOrWhiteSpace(entityID) &&
                   Mvx.IoCProvider.TryResolve<IMvxViewModelLoader>(out var viewModelLoader) &&
                   deepLinkEnum is not null)
                {
                    // Only Product, Category and Brand can reach this switch, because those are
                    // the only values assigned above, so the switch has no default.
                    switch (deepLinkEnum!)
                    {
                        case SearchSuggestionEnum.Product:
                            var parameters = new ProductDetailParameter
                            {
                                ProductId = entityID,
                                ShowCartButton = true,
                            };

                            var view = viewModelLoader.LoadViewModel(MvxViewModelRequest.GetDefaultRequest(typeof(ProductDetailViewModel)), parameters, null);
                            request = new MvxViewModelInstanceRequest(view);
                            break;
                        case SearchSuggestionEnum.Category:
                        case SearchSuggestionEnum.Brand:
                            // For Category and Brand the raw id becomes the search query, and the
                            // link kind becomes the search type. For example, a "productcategory"
                            // link with id X opens the shop tab searching category X.
                            var refinementName = entityID;
                            var result = new ShopDeepLinkParameter
                            {
                                DeepLinkSearchQuery = refinementName,
                                DeepLinkSearchType = deepLinkEnum.Value,
                            };

                            var shopView = viewModelLoader.LoadViewModel(MvxViewModelRequest.GetDefaultRequest(typeof(ShopTabViewModel)), result, null);
                            request = new MvxViewModelInstanceRequest(shopView);
                            break;

                    }
                }
            }

            return Task.FromResult(request);
        }
    }
}
