/*
 * One page of the recently purchased carousel, showing one or two products side by side. Each
 * product has an add-to-cart button, which passes it to the callback, and tap targets that open
 * its detail page. Opening a product resolves the navigation service from the IoC container and
 * sends the product id with the cart button shown. The second product is optional. When it is
 * absent, HideSecondProduct is true, its texts are null or a bare "$", and opening it does
 * nothing.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using Ralmevik.Core.Tools;
using Ralmevik.DTO.Salesforce;


namespace Ralmevik.Core.ViewModels.Cells
{
    public class PurchasedProductCellViewModel : BaseCellViewModel
    {
        /// <summary>
        /// Title of both add-to-cart buttons.
        /// </summary>
        public string AddToCartTitle => Strings.AddtoCart;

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

        private string _productImage;
        public string ProductImage
        {
            get => _productImage;
            set => SetProperty(ref _productImage, value);
        }

        private string _secondProductName;
        public string SecondProductName
        {
            get => _secondProductName;
            set => SetProperty(ref _secondProductName, value);
        }

        private string _secondProductPrice;
        public string SecondProductPrice
        {
            get => _secondProductPrice;
            set => SetProperty(ref _secondProductPrice, value);
        }

        private string _secondProductImage;
        public string SecondProductImage
        {
            get => _secondProductImage;
            set => SetProperty(ref _secondProductImage, value);
        }

        private bool _hideSecondProduct;
        public bool HideSecondProduct
        {
            get => _hideSecondProduct;
            set => SetProperty(ref _hideSecondProduct, value);
        }

        private IMvxAsyncCommand _addToCartCommand;
        public IMvxAsyncCommand AddToCartCommand
        {
            // Created once on first read; it adds the first product.
            get => _addToCartCommand ?? (_addToCartCommand = new MvxAsyncCommand(AddToCartButtonClicked));
        }

        private IMvxAsyncCommand _addToCartSecondButtonTCommand;
        public IMvxAsyncCommand AddToCartSecondButtonCommand
        {
            // Created once on first read; it adds the second product, which may be null.
            get => _addToCartSecondButtonTCommand ?? (_addToCartSecondButtonTCommand = new MvxAsyncCommand(AddToCartButtonTwoClicked));
        }

        /// <summary>Tapping a product's image, name or price opens its detail page.</summary>
        public IMvxAsyncCommand ProductSelectCommand => new MvxAsyncCommand(() => OpenProduct(_product));

        /// <summary>
        /// Same as ProductSelectCommand, but for the second product. A new command is built on each
        /// read.
        /// </summary>
        public IMvxAsyncCommand SecondImageSelectCommand => new MvxAsyncCommand(() => OpenProduct(_secondProduct));

        /// <summary>Whether the second add-to-cart button can be used: only with a second product.</summary>
        public bool FulfillButtonState => _secondProduct != null;

        /// <summary>
        /// A null product gives an already completed task, so an empty second slot ignores taps.
        /// </summary>
        private Task OpenProduct(Product product) => product == null ? Task.CompletedTask
            : MvvmCross.Mvx.IoCProvider.Resolve<MvvmCross.Navigation.IMvxNavigationService>().Navigate<Shop.ProductDetailViewModel, Routing.Parameters.ProductDetailParameter>(
                new Routing.Parameters.ProductDetailParameter { ProductId = product.Id, ShowCartButton = true });

        /// <summary>
        /// Callback shared by both buttons; it receives the product of the button pressed.
        /// </summary>
        private readonly Func<Product, Task> _doAddToCart;
        private readonly Product _product;
        private readonly Product _secondProduct;

        public PurchasedProductCellViewModel(Product product,
                                             Product productTwo,
                                             Func<Product, Task> doAddToCart)
        {
            _doAddToCart = doAddToCart;
            _product = product;
            _secondProduct = productTwo;
            // The first product is required; it is read without null checks.
            ProductName = product.Name;
            // The price is put in with no format specifier, unlike the fixed-point prices of the
            // search tiles.
            ProductPrice = $"${product.Price}";
            // A null or empty ImageGroups or Images collection yields a null image.
            ProductImage = product.ImageGroups?.FirstOrDefault()?.Images?.FirstOrDefault()?.Link;
            HideSecondProduct = _secondProduct == null;
            SecondProductName = _secondProduct?.Name;
            // With no second product this gives "$" alone; the view hides it through
            // HideSecondProduct.
            SecondProductPrice = $"${_secondProduct?.Price}";
            // A missing group or image list leaves the image null, the same as for the first
            // product.
            SecondProductImage = _secondProduct?.ImageGroups?.FirstOrDefault()?.Images?.FirstOrDefault()?.Link;
        }

        private Task AddToCartButtonClicked()
        {
            return _doAddToCart.Invoke(_product);
        }

        private Task AddToCartButtonTwoClicked()
        {
            // Passes null to the callback when there is no second product; FulfillButtonState is
            // false in that case.
            return _doAddToCart.Invoke(_secondProduct);
        }
    }
}
