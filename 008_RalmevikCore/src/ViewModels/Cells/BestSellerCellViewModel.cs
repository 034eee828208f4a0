/*
 * Shows a best-seller promotion card whose title, description, button text and image name are
 * fixed in the constructor, with a Shop Now button that opens the shop tab. The button builds a
 * ShopDeepLinkParameter that requests a category search flagged as best sellers. It then navigates
 * to ShopTabViewModel by type through the injected navigation service.
 */
using System.Threading.Tasks;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels.Shop;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class BestSellerCellViewModel : BaseCellViewModel
    {
        private string _title;
        private string _description;
        private string _buttonTitle;
        private string _productsImage;
        private IMvxAsyncCommand _shopNowCommand;
        private readonly IMvxNavigationService _navigation;

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);
        }

        public string ButtonTitle
        {
            get => _buttonTitle;
            set => SetProperty(ref _buttonTitle, value);
        }

        public string ProductsImage
        {
            get => _productsImage;
            set => SetProperty(ref _productsImage, value);
        }

        public IMvxAsyncCommand ShopNowCommand => _shopNowCommand ?? (_shopNowCommand = new MvxAsyncCommand(DoShopNow));

        public BestSellerCellViewModel(IMvxNavigationService navigation)
        {
            _navigation = navigation;
            Title = Strings.Best_Seller;
            Description = Strings.Checkout_out_our_most_popular_products;
            ButtonTitle = Strings.Shop_Now;
            ProductsImage = "img_best_sellers";
        }
        
        
        private Task DoShopNow()
        {
            var param = new ShopDeepLinkParameter()
            {
                DeepLinkSearchType = SearchSuggestionEnum.Category,
                BestSeller = true
            };
            
            // Returns the navigation task, so the async command completes when navigation does.
            // Uses the overload that takes the target view model as a Type.
            return _navigation.Navigate<ShopDeepLinkParameter>(typeof(ShopTabViewModel), param);
        }
    }
}
