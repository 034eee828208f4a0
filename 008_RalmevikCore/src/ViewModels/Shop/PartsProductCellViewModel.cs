/*
 * Cell view model for one part product in a parts list. It keeps the product's SKU as
 * ProductItemId, along with a callback that ViewProductDetailCommand uses to open that product's
 * detail. The constructor decides whether the top-product marker shows, based on the whole list
 * and the hideshowTop flag. Most display properties are write-only and just store into private
 * fields, and an availability string maps to the shop-now button's label and enabled state.
 */
using Ralmevik.DTO.Salesforce;
using System;
using System.Collections.Generic;
using System.Linq;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Commands;
using System.Threading.Tasks;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Constants;
using Humanizer;
using Ralmevik.Core.Models.Analytics;

namespace Ralmevik.Core.ViewModels.Shop
{
    public class PartsProductCellViewModel : BaseCellViewModel
    {
        private string _imageUrl;
        private string _name;
        private string _priceLabel;
        private string _itemLabel;
        private string _partNumber;
        private readonly Func<string, Task> _viewProductCallback;
        private IMvxAsyncCommand _viewProductDetail;
        public string ImageUrl { set => _imageUrl = value; }
        public string Name { set => _name = value; }
        public string PriceLabel { set => _priceLabel = value; }
        public string ItemLabel { set => _itemLabel = value; }
        public string PartNumber { set => _partNumber = value; }
        /// <summary>
        /// The callback receives ProductItemId as it is when the command runs; the command is built
        /// on first read and then reused.
        /// </summary>
        public IMvxAsyncCommand ViewProductDetailCommand => _viewProductDetail ?? (_viewProductDetail = new MvxAsyncCommand(() => _viewProductCallback(ProductItemId)));
        public PartsProductCellViewModel Product { get; private set; }
        public string ProductItemId { get; private set; }
        private Ralmevik.Core.Tools.Enums.ButtonStyle _shopNowButtonStyle;
        private string _shopNowText;
        private bool _shopNowEnabled;
        private bool _partNumberVisibilitiy;
        private bool _topVisibilitiy;
        public Ralmevik.Core.Tools.Enums.ButtonStyle ShopNowButtonStyle { set => _shopNowButtonStyle = value; }
        public string ShopNowText { set => _shopNowText = value; }
        public bool ShopNowEnabled { set => _shopNowEnabled = value; }
        public bool PartNumberVisibilitiy { set => _partNumberVisibilitiy = value; }
        public bool TopVisibilitiy { set => _topVisibilitiy = value; }
        List<PartProductsDetail> partsItemsList;
        public PartsProductCellViewModel(PartProductsDetail part, Func<string, Task> showProductDetails, List<PartProductsDetail> partsItems, int hideshowTop)
        {
            _viewProductCallback = showProductDetails;
            // A product's id is its SKU, as the product detail header shows it.
            ProductItemId = part.Sku;
            // partsItems must not be null, and every item needs a non-null IsTopFrequencyProduct,
            // or the check below throws.
            this.partsItemsList = partsItems;
            // Example: if any item has IsTopFrequencyProduct "1" and hideshowTop is 2, the marker
            // shows; with hideshowTop 0, or with no "1" items at all, it is hidden. Any non-zero
            // flag, negative included, counts as show.
            if(this.partsItemsList.Where(x => x.IsTopFrequencyProduct.Equals("1")).FirstOrDefault() == null)
            {
                TopVisibilitiy = false;
            }
            else
            {
                if(hideshowTop == 0)
                {
                    TopVisibilitiy = false;
                }
                else
                {
                    TopVisibilitiy = true;
                }
                
            }                
            
        }

        private void OnPartAvailableChange(string isAvailable)
        {
            // The comparison ignores case, so "True" gives an enabled ADD TO CART; any other
            // value, such as "yes", gives a disabled OUT OF STOCK, and null throws.
            SetShopNowButtonState(
                isAvailable.ToLower() == "true" ? "ADD TO CART" : "OUT OF STOCK",
                isAvailable.ToLower() == "true");
        }
        
        private void SetShopNowButtonState(string text, bool enabled)
        {
            ShopNowText = text;
            ShopNowEnabled = enabled;
        }
        
    }
}
