/*
 * One cart line, holding the product image, name, ABH description, price, shipping detail and
 * ship-to-store date shown for a product item. The constructor fills all display values from the
 * item, product and store and keeps the callbacks for later. After the cell joins a list,
 * setTitleVisibility compares it with its sibling cells to decide whether its ship-to-store title
 * shows. SetQuantityCount derives the increase flag and the two QtyMinus and QtyPlus values from
 * the current quantity compared with the item's Quantity and LimitQty.
 */
using Ralmevik.Core.Tools;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using System;
using System.Threading.Tasks;
using System.Linq;
using Ralmevik.Core.Tools.Enums;
using System.Runtime.CompilerServices;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class CartItemCellViewModel : BaseCellViewModel
    {
        #region Fields

        private string _imageUrl;
        private string _name;
        private string _ABHDetails;
        private string _priceLabel;
        
        private string _ShipToAddressOrStoreDetail;
        private string _productQuantity;
        private float _qtyMinus;
        private float _qtyPlus;
        private bool _quantityView;
        private bool _ABHDetailVisibility;
        /// <summary>
        /// Public field written only by SetQuantityCount. It is true only while the item's Quantity
        /// is greater than the count passed in.
        /// </summary>
        public bool ShouldAllowedToIncreseQuantity;

        /// <summary>
        /// The increment and decrement callbacks are stored as given and not checked for null.
        /// </summary>
        private readonly Func<CartItemCellViewModel, Task> _incrementQuantityCallback;
        private readonly Func<CartItemCellViewModel, Task> _decrymentQuantityCallback;
        private DateTime _ShipToStoreDate;
        private bool _ShipToStoreTitleVisibility;

        #endregion
        #region Lifecycle

        /// <summary>
        /// The product's image and name are read with null-conditional access, but the price line
        /// calls Product.GetFormattedPrice() directly. When productItemId is empty, item must be
        /// non-null because its Id is read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CartItemCellViewModel(ProductItem item, Product product, Microsoft.Maui.Devices.Sensors.Location location, Store store, bool TitleVisibility, Func<string, Task> showProductDetails, Func<CartItemCellViewModel, Task> incrementQuantityCallback, Func<CartItemCellViewModel, Task> decrymentQuantityCallback, string productItemId = "")
        {
            ProductItem = item;
            Product = product;
            // A null or empty id falls back to the item's Id.
            ProductItemId = string.IsNullOrEmpty(productItemId) ? ProductItem.Id : productItemId;
            ImageUrl = product?.CoverImageUrl;
            Name = product?.Name;
            ABHDetails = item.GetABHDescription();
            PriceLabel = Product.GetFormattedPrice();
            _incrementQuantityCallback = incrementQuantityCallback;
            _decrymentQuantityCallback = decrymentQuantityCallback;
            ShipToAddressOrStoreDetail = item.GetProductDetailsBasedOnFlags(product, store);
            ShipToStoreDate = item.ShippingDueDate;
            ShipToStoreTitleVisibility = TitleVisibility;
            // Reads the _ABHDetails field that the ABHDetails setter just wrote. It becomes true
            // only for a description that is not blank.
            ABHDetailVisibility = string.IsNullOrWhiteSpace(_ABHDetails) ? false : true          ;

            // The product-detail callback receives a string when it is used.
            _viewProductCallback = showProductDetails;
        }

        #endregion

        #region Commands

        private IMvxAsyncCommand _incrementQuantiyCommand;
        public IMvxAsyncCommand IncrementQuantityCommand { [MethodImpl(MethodImplOptions.NoInlining)]get; }

        private IMvxAsyncCommand _decrementQuantiyCommand; 
        public IMvxAsyncCommand DecrementQuantityCommand { [MethodImpl(MethodImplOptions.NoInlining)]get; }

        private readonly Func<string, Task> _viewProductCallback;
        private IMvxAsyncCommand _viewProductDetail;
        public IMvxAsyncCommand ViewProductDetailCommand { [MethodImpl(MethodImplOptions.NoInlining)]get; }

        #endregion
        #region Properties

        public string ImageUrl { [MethodImpl(MethodImplOptions.NoInlining)]set { SetProperty(ref _imageUrl, value); } }
        public string Name { [MethodImpl(MethodImplOptions.NoInlining)]set { SetProperty(ref _name, value); } }
        public string ABHDetails { [MethodImpl(MethodImplOptions.NoInlining)]set { SetProperty(ref _ABHDetails, value); } }
        public string PriceLabel { [MethodImpl(MethodImplOptions.NoInlining)]set { SetProperty(ref _priceLabel, value); } }
        public string ShipToAddressOrStoreDetail { [MethodImpl(MethodImplOptions.NoInlining)]set { SetProperty(ref _ShipToAddressOrStoreDetail, value); } }
        public string productQuantity { [MethodImpl(MethodImplOptions.NoInlining)]set { SetProperty(ref _productQuantity, value); } }       
        
        public ProductItem ProductItem { get; [MethodImpl(MethodImplOptions.NoInlining)]private set; }
        public Product Product { get; [MethodImpl(MethodImplOptions.NoInlining)]private set; }
        public string ProductItemId { get; [MethodImpl(MethodImplOptions.NoInlining)]private set; }
        public float QtyMinus { [MethodImpl(MethodImplOptions.NoInlining)]set { SetProperty(ref _qtyMinus, value); } }
        public float QtyPlus { [MethodImpl(MethodImplOptions.NoInlining)]set { SetProperty(ref _qtyPlus, value); } }
        public bool QuantityView { [MethodImpl(MethodImplOptions.NoInlining)]set { SetProperty(ref _quantityView, value); } }
        public bool ABHDetailVisibility { [MethodImpl(MethodImplOptions.NoInlining)]set { SetProperty(ref _ABHDetailVisibility, value); } }
        /// <summary>
        /// Computed from the stored detail text each time it is read. It is true when that text is
        /// not null, empty or whitespace.
        /// </summary>
        public bool IsShipToAddressOrStoreDetailTextVisible { [MethodImpl(MethodImplOptions.NoInlining)]get => !string.IsNullOrWhiteSpace(_ShipToAddressOrStoreDetail); }

        public DateTime ShipToStoreDate { [MethodImpl(MethodImplOptions.NoInlining)]set { SetProperty(ref _ShipToStoreDate, value); } }
        public bool ShipToStoreTitleVisibility { [MethodImpl(MethodImplOptions.NoInlining)]set { SetProperty(ref _ShipToStoreTitleVisibility, value); } }
        #endregion

        #region Methods

        /// <summary>
        /// Among the sibling cells, finds the first one whose exact type is CartItemCellViewModel
        /// and whose title is visible. This cell then shows its title only if that first cell's
        /// date is on or before its own. For example, if the first visible title sits on day 3, a
        /// cell on day 5 shows its title and a cell on day 1 hides it. If the first match is this
        /// cell, the dates are equal and the title stays visible. If no sibling has a visible
        /// title, nothing changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setTitleVisibility()
        {
            if (this.ParentListItems.Count > 0)
            {
                var firstShipToStoreCellViewModel = this.ParentListItems.Where(_ => _.GetType() == typeof(CartItemCellViewModel) && ((CartItemCellViewModel)_)._ShipToStoreTitleVisibility == true).FirstOrDefault();
                if (firstShipToStoreCellViewModel != null)
                {
                    this.ShipToStoreTitleVisibility = ((CartItemCellViewModel)firstShipToStoreCellViewModel)._ShipToStoreDate <= _ShipToStoreDate;
                }
            }
        }

        /// <summary>
        /// Traced examples with an item Quantity of 5: a count of 0 with LimitQty 0 gives 0.2 and
        /// 0.8; a count of 1 gives 0.2 and 0.4; a count of 3 gives 0.25 and 0.25. A count of 5 or
        /// more, or a null ProductItem, turns increases off and sets both values to 0.4.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetQuantityCount(int qty)
        {
            //Setting quantity where limited quantity exist.
            if (ProductItem != null && ProductItem.Quantity > qty)
            {
                ShouldAllowedToIncreseQuantity = true;

                if (qty == 0 && ProductItem.LimitQty == 0)
                {
                    QtyMinus = (float).2;
                    QtyPlus = (float).8;
                }
                else if ((qty == 0 && ProductItem.LimitQty > 0) || qty == 1)
                {
                    QtyMinus = (float).2;
                    QtyPlus = (float).4;
                }
                else
                {
                    QtyMinus = (float).25;
                    QtyPlus = (float).25;
                }
            }
            else
            {
                ShouldAllowedToIncreseQuantity = false;
                QtyMinus = (float).4;
                QtyPlus = (float).4;
            }

            // The ABH description is hidden once the item's Quantity is 1. It is never turned back
            // on here.
            if (_ABHDetailVisibility == true && this.ProductItem.Quantity == 1)
            {
                ABHDetailVisibility = false;
            }
        }

        #endregion
    }
}
