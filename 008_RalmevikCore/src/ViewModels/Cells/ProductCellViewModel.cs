/*
 * Turns one product search result, plus an optional store, into the text and flags of a list tile,
 * and opens that product's detail page when the tile is chosen. The constructor does all the work
 * once: it picks an image with a fallback, puts the brand before the name, builds a single or
 * "starting at" price, and fills the stock label. Choosing the row through OnCellSelected and
 * tapping inside the cell through SelectProductCommand both run OnSelected. OnSelected sends the
 * product id kept by the constructor, with the cart button shown.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Navigation;
using Ralmevik.Core.ViewModels.Shop;
using Ralmevik.Core.ViewModels;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.DTO.Salesforce;
using Ralmevik.Core.Routing.Parameters;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class ProductCellViewModel : BaseCellViewModel, IHandleSelection
    {
        private string _productImage;
        public string ProductImage
        {
            get => _productImage;
            set => SetProperty(ref _productImage, value);
        }

        private string _productName;
        public string ProductName
        {
            get => _productName;
            set => SetProperty(ref _productName, value);
        }

        private string _productPrice;
        public string ProductPrice
        {
            get => _productPrice;
            set => SetProperty(ref _productPrice, value);
        }

        private string _inStockLabel;
        public string InStockLabel
        {
            get => _inStockLabel;
            set => SetProperty(ref _inStockLabel, value);
        }

        private bool _isInStockAtMyStore;
        public bool IsInStockAtMyStore
        {
            get => _isInStockAtMyStore;
            set => SetProperty(ref _isInStockAtMyStore, value);
        }

        // What the product tile shows beside name, price and stock: a search hit holds no struck
        // price, subscription or financing offer, so those parts stay hidden.
        public string BackgroundColor => "#FFFFFF";
        public bool HideStrokeDownPriceLabel => true;
        public string SubscriptionEligibilityText => null;
        public bool SubscriptionStackVisibility => false;
        public string Text => null;
        public string HtmlText => null;
        public string TagName => null;
        public bool AffirmStackVisibility => false;

        public bool HandleSelection => true;

        /// <summary>
        /// A new delegate to OnSelected is returned on each read, so the row and the inner command
        /// lead to the same navigation.
        /// </summary>
        public Func<Task> OnCellSelected => OnSelected;

        /// <summary>
        /// Created on first read and then reused, so every binding gets the same command instance.
        /// </summary>
        private MvvmCross.Commands.IMvxAsyncCommand _selectProductCommand;
        /// <summary>
        /// Tapping the image or the labels of the cell opens the product, as selecting the row does.
        /// </summary>
        public MvvmCross.Commands.IMvxAsyncCommand SelectProductCommand => _selectProductCommand ??= new MvvmCross.Commands.MvxAsyncCommand(OnSelected);

        private string _productId;

        private readonly IMvxNavigationService _navigationService;

        public ProductCellViewModel(IMvxNavigationService navigationService, ProductSearchHit productSearchHit, Store store)
        {
            _navigationService = navigationService;
            _productId = productSearchHit.ProductId;

            // A hit with no image uses a bundled placeholder resource, so the image binding is
            // never null.
            ProductImage = productSearchHit.Image?.Link ?? "res:img_no_category";
            // With a brand the name reads "Brand - Name"; a null or empty brand leaves just the
            // product name.
            ProductName = string.IsNullOrEmpty(productSearchHit.Brand) ? productSearchHit.ProductName : productSearchHit.Brand + " - " + productSearchHit.ProductName;

            // A nonzero PriceMax marks a price range, shown as a "starting at" price; zero means
            // one fixed price.
            if (productSearchHit.PriceMax != 0)
            {
                // Starts from the smaller of Price and PriceMax; for example, Price 20 and
                // PriceMax 35 give 20.
                var startingPrice = productSearchHit.Price < productSearchHit.PriceMax
                    ? productSearchHit.Price
                    : productSearchHit.PriceMax;

                if (productSearchHit.Prices != null)
                    startingPrice = productSearchHit.Prices.Select(x => x.Value).OrderBy(x => x ?? 0).FirstOrDefault() ?? 0;

                // A starting price of 0 falls back to PriceMax. So Prices {null, 12} shows
                // StartingAt + " $35.00" with PriceMax 35, while Prices {12, 18} shows StartingAt
                // + " $12.00".
                ProductPrice = startingPrice == 0 ? Tools.Strings.StartingAt + " $" + productSearchHit.PriceMax.ToString("F") : Tools.Strings.StartingAt + " $" + startingPrice.ToString("F");
            }
            else
            {
                // Single price, fixed-point format, for example "$20.00".
                ProductPrice = "$" + productSearchHit.Price.ToString("F");
            }

            // Without a store the stock label stays null and IsInStockAtMyStore stays false.
            if (store != null)
            {
                InStockLabel = string.Format(Tools.Strings.InStockAt, store.Name);
                // Missing availability data counts as not in stock.
                IsInStockAtMyStore = productSearchHit.StoreAvailability?.IsAvailable() ?? false;
            }
        }

        private Task OnSelected()
        {
            return _navigationService.Navigate<ProductDetailViewModel, ProductDetailParameter>(
                new ProductDetailParameter
                {
                    ProductId = _productId,
                    ShowCartButton = true
                }); ;
        }
    }
}
