/*
 * Backs a product cell with an image, name, details and price label. Its command opens the product
 * detail screen through the MvvmCross navigation service.
 */
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.ViewModels.Shop;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.DTO;
using Ralmevik.DTO.Requests;
using Ralmevik.DTO.Responses;
using Ralmevik.DTO.Salesforce;
using MvvmCross;
using System;
using System.Threading.Tasks;
using Product = Ralmevik.DTO.Salesforce.Product;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class ImageWIthDescriptionCellViewModel : BaseCellViewModel
    {
        private readonly IMvxNavigationService _navigationService;
        private string _imageUrl;
        private string _name;
        private string _ABHDetails;
        private string _priceLabel ;

        private readonly Func<string, Task> _viewProductCallback;
        private IMvxAsyncCommand _viewProductDetail;
        public string ImageUrl
        {
            get => _imageUrl;
            set
            {
                _imageUrl = value;
                RaisePropertyChanged(() => ImageUrl);
            }
        }

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                RaisePropertyChanged(() => Name);
            }
        }

        public string ABHDetails 
        {
            get => _ABHDetails;
            set
            {
                _ABHDetails = value;
                RaisePropertyChanged(() => ABHDetails);
            }
        }

        public string PriceLabel

        {
            get => _priceLabel;
            set
            {
                _priceLabel = value;
                RaisePropertyChanged(() => PriceLabel);
            }
        }

        public IMvxAsyncCommand ViewProductDetailCommand => _viewProductDetail;
        /// <summary>
        /// These three stay unset until the command first runs, because only the command body
        /// assigns them from the constructor arguments.
        /// </summary>
        public ProductItem ProductItem { get; private set; }
        public Product Product { get; private set; }
        public string ProductItemId { get; private set; }

        public ImageWIthDescriptionCellViewModel(IMvxNavigationService navigationService,ProductItem item,Product product, string productItemId = "")
        {
            _navigationService = navigationService;
            // Captures the constructor arguments in the closure. Each run copies them to the
            // public properties before deciding whether to navigate.
            _viewProductDetail = new MvxAsyncCommand(async () =>
            {
                ProductItem = item;
                Product = product;
                ProductItemId = productItemId;

                // With the default empty productItemId the command only records the values and
                // navigates nowhere. When productItemId is non-empty, product must be non-null
                // because its Id is read.
                if (productItemId != "")
                {
                    // Passes the product id and asks the detail screen to show its cart button.
                    await _navigationService.Navigate<ProductDetailViewModel, ProductDetailParameter>(new ProductDetailParameter()
                    { ProductId = Product.Id, ShowCartButton = true });
                }
              });
        }
    }
}
