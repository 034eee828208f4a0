/*
 * Presents one alternative Product as a card cell. The constructor derives the name, price, image
 * and add-to-cart button state from the product once, and nothing in this class updates them
 * later. Tapping the button hands the same product back to the owner's add-to-cart callback.
 * Selecting the cell opens that product's detail page through the navigation service. The button's
 * command can run only while AddToCartButtonEnabled is true, so the stock checks in the
 * constructor decide whether add-to-cart works at all.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.ViewModels.Shop;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.Navigation;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class AlternateProductCellViewModel : BaseCellViewModel, IHandleSelection
    {
        private string _productName;
        private string _productPrice;
        private string _productImage;
        private string _buttonTitle;
        private bool _addToCartButtonEnabled;
        private IMvxAsyncCommand _addToCartCommand;

        private readonly Func<Product, Task> _doAddToCart;
        private readonly Product _product;
        private readonly IMvxNavigationService _navigationService;

        public string CardTitle => Strings.Alternate_Product;

        public string ProductName
        {
            get => _productName;
            set => SetProperty(ref _productName, value);
        }

        public string ProductPrice
        {
            get => _productPrice;
            set => SetProperty(ref _productPrice, value);
        }

        public string ProductImage
        {
            get => _productImage;
            set => SetProperty(ref _productImage, value);
        }

        public string ButtonTitle
        {
            get => _buttonTitle;
            set => SetProperty(ref _buttonTitle, value);
        }

        public bool AddToCartButtonEnabled
        {
            get => _addToCartButtonEnabled;
            set => SetProperty(ref _addToCartButtonEnabled, value);
        }

        /// <summary>
        /// The command is created on first read. Its can-execute check reads AddToCartButtonEnabled
        /// each time it is queried, so the state the constructor sets is what gates it.
        /// </summary>
        public IMvxAsyncCommand AddToCartCommand => _addToCartCommand ?? (_addToCartCommand = new MvxAsyncCommand(OnAddToCartButtonClicked, () => AddToCartButtonEnabled));

        /// <summary>
        /// Reports that this cell handles its own selection; OnCellSelected points selection at
        /// OnSelected.
        /// </summary>
        public bool HandleSelection => true;
        public Func<Task> OnCellSelected => OnSelected;


        public AlternateProductCellViewModel(IMvxNavigationService navigationService, Product product, Func<Product, Task> doAddToCart)
        {
            _navigationService = navigationService;
            _doAddToCart = doAddToCart;
            _product = product;

            // The CIsInStoreOnly and CIsBopisOnly checks come before the stock check. A product
            // that is in-store-only and also out of stock therefore gets the in-store label, not
            // the out-of-stock one.
            if (product.CIsInStoreOnly || product.CIsBopisOnly)
            {
                SetAddToCartButtonState(Strings.InStoreOnly, false);
            }
            else if (product.IsOutOfStock())
            {
                SetAddToCartButtonState(Strings.OutOfStock, false);
            }
            else
            {
                SetAddToCartButtonState(Strings.AddtoCart, true);
            }
            ProductName = product.Name;
            // A zero or negative price leaves ProductPrice null. Otherwise ProductPrice is "$"
            // followed by Price's default string form.
            if (product.Price > 0)
            {
                ProductPrice = $"${product.Price}";
            }

            // Takes the link of the first image in the first image group; if any level is missing,
            // the result is null.
            ProductImage = product.ImageGroups?
                .FirstOrDefault()?
                .Images?
                .FirstOrDefault()?
                .Link;
        }

        private void SetAddToCartButtonState(string text, bool enabled)
        {
            ButtonTitle = text;
            AddToCartButtonEnabled = enabled;
        }

        private Task OnAddToCartButtonClicked()
        {
            // Passes the product this cell was built with to the owner's callback.
            return _doAddToCart?.Invoke(_product);
        }

        private Task OnSelected()
        {
            // Without a product id there is no page to open, so selection completes without
            // navigating.
            if (_product?.Id != null)
            {
                return _navigationService.Navigate<ProductDetailViewModel, ProductDetailParameter>(
                            new ProductDetailParameter()
                            {
                                ProductId = _product.Id,
                                ShowCartButton = true
                            });
            }

            return Task.CompletedTask;
        }
    }
}
