/*
 * A detail cell for one prescription. It shows the prescription text, an optional warning and an
 * optional product with price and add-to-cart state. Without a product, the product area and the
 * cart button stay hidden. Tapping the cell opens the product detail screen through the navigation
 * service when the product has an id. The add-to-cart command hands the product to the function
 * supplied by the caller.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.ViewModels.Shop;
using Ralmevik.DTO;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Product = Ralmevik.DTO.Salesforce.Product;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class TreatmentDetailCellViewModel : BaseCellViewModel, IHandleSelection
    {
        private Func<Product, Task> _addToCartFunc;
        private readonly IMvxNavigationService _navigationService;
        private IMvxAsyncCommand _addToCartButtonCommand;
        private string _productImageUrl;
        private string _prescriptionText;
        private string _title;
        private string _buttonTitle;
        private string _productName;
        private string _productPriceText;
        private bool _shouldShowAddToCart;
        private bool _isProductVisible;
        private bool _addToCartButtonEnabled;
        private string _warningText;
        private bool _isWarningVisible;
        private Product _product;
        public string WarningTitle => Strings.Warning;

        /// <summary>
        /// Built on first read. It can run only while AddToCartButtonEnabled is true, and it
        /// invokes the add-to-cart function with the product held by the cell.
        /// </summary>
        public IMvxAsyncCommand AddToCartButtonCommand
        {
            get
            {
                return _addToCartButtonCommand ?? (_addToCartButtonCommand = new MvxAsyncCommand(() =>
                    {
                        return _addToCartFunc.Invoke(_product);
                    },
                    () => AddToCartButtonEnabled));;
            }
        }

        public string ProductImageUrl
        {
            set => SetProperty(ref _productImageUrl, value);
            get => _productImageUrl;
        }

        public string PrescriptionText
        {
            set => SetProperty(ref _prescriptionText, value);
            get => _prescriptionText;
        }

        public string Title
        {
            set => SetProperty(ref _title, value);
            get => _title;
        }

        public string ButtonTitle
        {
            set => SetProperty(ref _buttonTitle, value);
            get => _buttonTitle;
        }

        public string ProductName
        {
            set => SetProperty(ref _productName, value);
            get => _productName;
        }

        public string ProductPriceText
        {
            set => SetProperty(ref _productPriceText, value);
            get => _productPriceText;
        }

        public bool ShouldShowAddToCart
        {
            set => SetProperty(ref _shouldShowAddToCart, value);
            get => _shouldShowAddToCart;
        }

        public bool IsProductVisible
        {
            set => SetProperty(ref _isProductVisible, value);
            get => _isProductVisible;
        }

        public bool AddToCartButtonEnabled
        {
            set => SetProperty(ref _addToCartButtonEnabled, value);
            get => _addToCartButtonEnabled;
        }

        public string WarningText
        {
            set => SetProperty(ref _warningText, value);
            get => _warningText;
        }

        public bool IsWarningVisible
        {
            set => SetProperty(ref _isWarningVisible, value);
            get => _isWarningVisible;
        }
        
        /// <summary>
        /// Always true, but OnSelected only navigates when there is a product id.
        /// </summary>
        public bool HandleSelection => true;
        
        public Func<Task> OnCellSelected => OnSelected;

        public TreatmentDetailCellViewModel(IMvxNavigationService navigationService, string title, Prescription prescription, Product product,
            Func<Product,Task> addToCartFunc)
        {
            _navigationService = navigationService;
            _addToCartFunc = addToCartFunc;
            _product = product;
            Title = title;
            // PrescriptionText is copied as given. The warning is set only when the text is
            // non-empty, so IsWarningVisible stays false otherwise.
            PrescriptionText = prescription.PrescriptionText;
            if (!string.IsNullOrEmpty(prescription.WarningText))
            {
                IsWarningVisible = true;
                // Every degree sign is replaced with the HTML entity "&deg;" before display.
                WarningText = prescription.WarningText.Replace("°","&deg;");
            }

            // With a null product, IsProductVisible and ShouldShowAddToCart stay false, and the
            // button title and enabled state are never set.
            if (product != null)
            {
                IsProductVisible = true;

                // The null-conditionals cover missing or empty lists, leaving the URL null.
                ProductImageUrl = product.ImageGroups?.FirstOrDefault()?.Images?.FirstOrDefault()?.Link;
                ProductName = product.Name;
                // A price of zero or less leaves ProductPriceText unset, so no price is shown. For
                // example, 24.5 becomes "$24.50".
                if (product.Price > 0)
                {
                    ProductPriceText = $"${product.Price:F}";
                }

                // In-store-only is checked before out-of-stock here, so a product that is both
                // shows InStoreOnly. The transaction product cell checks these in the opposite
                // order.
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
        
                ShouldShowAddToCart = true;
            }
        }
        
        private void SetAddToCartButtonState(string text, bool enabled)
        {
            ButtonTitle = text;
            AddToCartButtonEnabled = enabled;
        }

        /// <summary>
        /// Opens product detail with its cart button shown. If there is no product or no id, it
        /// finishes at once without navigating.
        /// </summary>
        private Task OnSelected()
        {
            if (_product?.Id != null)
            {
                return _navigationService.Navigate<ProductDetailViewModel, ProductDetailParameter>(new ProductDetailParameter() {ProductId = _product.Id, ShowCartButton = true}); 
            } 
            
            return Task.CompletedTask;
        }

    }
}
