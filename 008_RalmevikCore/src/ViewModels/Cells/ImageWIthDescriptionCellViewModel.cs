using MvvmCross.Commands;
using MvvmCross.Navigation;
using Ralmevik.Core.Exceptions;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels.Categories;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.Core.ViewModels.ProductList;
using Ralmevik.Core.ViewModels.Scanner.Implementations;
using Ralmevik.Core.ViewModels.Scanner.Interfaces;
using Ralmevik.Core.ViewModels.Scanner.Models;
using Ralmevik.DTO;
using Ralmevik.DTO.Requests;
using Ralmevik.DTO.ResponseModels;
using Ralmevik.DTO.Responses;
using Ralmevik.DTO.Salesforce;
using Ralmevik.Utilities;
using MvvmCross;
using System;
using System.Threading.Tasks;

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
            set
            {
                _imageUrl = value;
                RaisePropertyChanged(() => ImageUrl);
            }
        }

        public string Name
        {
            set
            {
                _name = value;
                RaisePropertyChanged(() => Name);
            }
        }

        public string ABHDetails 
        {
            set
            {
                _ABHDetails = value;
                RaisePropertyChanged(() => ABHDetails);
            }
        }

        public string PriceLabel

        {
            set
            {
                _priceLabel = value;
                RaisePropertyChanged(() => PriceLabel);
            }
        }

        public IMvxAsyncCommand ViewProductDetailCommand => _viewProductDetail;
        public ProductItem ProductItem { get; private set; }
        public Product Product { get; private set; }
        public string ProductItemId { get; private set; }

        public ImageWIthDescriptionCellViewModel(IMvxNavigationService navigationService,ProductItem item,Product product, string productItemId = "")
        {
            _navigationService = navigationService;
            _viewProductDetail = new MvxAsyncCommand(async () =>
            {
                ProductItem = item;
                Product = product;
                ProductItemId = productItemId;

                if (productItemId != "")
                {
                    await _navigationService.Navigate<ProductDetailViewModel, ProductDetailParameters>(new ProductDetailParameters()
                    { ProductId = Product.productid, ProductItemId = productItemId, ProductName = Product.Name, ProductMediaDetailList = Product?.MediaDetailList });
                }
              });
        }
    }
}
