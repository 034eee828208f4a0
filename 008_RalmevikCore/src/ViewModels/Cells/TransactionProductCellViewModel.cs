/*
 * A product row in a past order. Its name, price and quantity come from the order's line item. The
 * add-to-cart button state comes from the current catalog product, which may be missing. The
 * constructor picks the button's text and whether it is enabled, and AddToCartCommand only runs
 * while it is enabled. Running it passes the product id to the callback supplied by the caller.
 */
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.DTO;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class TransactionProductCellViewModel : BaseProductCellViewModel
    {
        /// <summary>
        /// Called with Product.Id when the user adds the item to the cart.
        /// </summary>
        private Func<string, Task> _addToCartCallback;
        private bool _addToCartEnabled;
        private string _addToCartText;
        private ButtonStyle _addToCartButtonStyle;
        private IMvxAsyncCommand _addToCartCommand;

        public bool AddToCartEnabled
        {
            get => _addToCartEnabled;
            set => SetProperty(ref _addToCartEnabled, value);
        }

        public string AddToCartText
        {
            get => _addToCartText;
            set => SetProperty(ref _addToCartText, value);
        }


        public ButtonStyle AddToCartButtonStyle
        {
            get => _addToCartButtonStyle;
            set => SetProperty(ref _addToCartButtonStyle, value);
        }

        /// <summary>
        /// The command can run only while AddToCartEnabled is true. Passing false as the last
        /// argument means a second tap does not start another run while one is still in progress.
        /// </summary>
        public IMvxAsyncCommand AddToCartCommand => _addToCartCommand ?? (_addToCartCommand =
                                                        new MvxAsyncCommand(DoAddToCart, () => AddToCartEnabled,
                                                            false));

        /// <summary>
        /// Fixed flags for the shared product cell layout: add-to-cart is shown, while quantity
        /// editing and removal are not offered in order history.
        /// </summary>
        public bool IsAddToCartVisible => true;
        public bool IsQuantityEnabled => false;
        public bool IsRemoveVisible => false;

        public TransactionProductCellViewModel(Ralmevik.DTO.Product leslieProduct, Ralmevik.DTO.Salesforce.Product product,
            Func<string, Task> addToCart, Func<string, Task> showProductDetails) : base(product, showProductDetails)
        {
            _addToCartCallback = addToCart;
            Name = leslieProduct.ProductName;
            // The "F" format uses two decimals in the current culture, so 19.9 becomes "$19.90".
            Price = "$" + leslieProduct.ProductPrice.ToString("F");
            Quantity = leslieProduct.ProductQuantity.ToString();
            
            // The order of checks decides the label. A missing catalog product gives Unavailable.
            // Out of stock is checked before in-store-only, so a product that is both shows
            // OutOfStock. Only a product that passes every check gets an enabled "Add to Cart".
            if (product == null)
            {
                CanShowProductDetail = false;
                SetAddToCartButtonState(Strings.Unavailable, false);
            }
            else
            {
                CanShowProductDetail = true;
                if (product.IsOutOfStock())
                {
                    SetAddToCartButtonState(Strings.OutOfStock, false);
                    return;
                }

                if (product.CIsInStoreOnly || product.CIsBopisOnly)
                {
                    SetAddToCartButtonState(Strings.InStoreOnly, false);
                    return;
                }

                SetAddToCartButtonState(Strings.AddtoCart, true);
            }
        }

        public Task DoAddToCart()
        {
            return _addToCartCallback(Product.Id);
        }

        /// <summary>
        /// Keeps the button text and enabled flag set together, so the label always matches whether
        /// the command can run.
        /// </summary>
        protected void SetAddToCartButtonState(string text, bool enabled)
        {
            AddToCartText = text;
            AddToCartEnabled = enabled;
        }
    }
}
