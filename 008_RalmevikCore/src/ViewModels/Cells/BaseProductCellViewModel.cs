/*
 * Base cell for showing one Product. At construction it keeps the product and fills the price
 * label, quantity label and image URL. Name, Price and Quantity are left for subclasses or owners
 * to set. ViewProductDetailCommand forwards the product's Id to the showProductDetails callback,
 * but only while CanShowProductDetail is true, and that flag starts false.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralmevik.Core.Tools;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class BaseProductCellViewModel : BaseCellViewModel
    {
        private string _imageUrl;
        private string _name;
        private string _priceLabel;
        private string _quantityLabel;
        private string _price;
        private string _quantity;

        private readonly Func<string, Task> _viewProductCallback;
        private IMvxAsyncCommand _viewProductDetail;
        private bool _canShowProductDetail;

        public readonly Product Product;
        

        public string ImageUrl
        {
            get => _imageUrl;
            set => SetProperty(ref _imageUrl, value);
        }

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        public string PriceLabel
        {
            get => _priceLabel;
            set => SetProperty(ref _priceLabel, value);
        }

        public string QuantityLabel
        {
            get => _quantityLabel;
            set => SetProperty(ref _quantityLabel, value);
        }

        public string Price
        {
            get => _price;
            set => SetProperty(ref _price, value);
        }

        public string Quantity
        {
            get => _quantity;
            set => SetProperty(ref _quantity, value);
        }

        public IMvxAsyncCommand ViewProductDetailCommand => _viewProductDetail ?? (_viewProductDetail = new MvxAsyncCommand(GoToProductDetail, () => CanShowProductDetail));

        public bool CanShowProductDetail
        {
            get => _canShowProductDetail;
            set
            {
                // Re-queries the command only when the flag actually changes and only if the
                // command already exists. A command created later reads the current flag anyway.
                if (SetProperty(ref _canShowProductDetail, value))
                    _viewProductDetail?.RaiseCanExecuteChanged();
            }
        }

        public BaseProductCellViewModel(Product product, Func<string, Task> showProductDetails)
        {
            Product = product;
            PriceLabel = Strings.Price;
            QuantityLabel = Strings.QtyColon;
            // Falls back to the "res:ic_blankproduct" reference when there is no product, no image
            // group or no image.
            ImageUrl = product?.ImageGroups?.FirstOrDefault()?.Images?.FirstOrDefault()?.Link ?? "res:ic_blankproduct";
            _viewProductCallback = showProductDetails;
        }

        /// <summary>
        /// Public and unguarded: calling it directly skips the CanShowProductDetail check. Product
        /// must not be null here, since its Id is read.
        /// </summary>
        public Task GoToProductDetail()
        {
            return _viewProductCallback.Invoke(Product.Id);
        }
    }
}
