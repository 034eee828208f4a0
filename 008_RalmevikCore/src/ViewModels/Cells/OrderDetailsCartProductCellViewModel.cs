/*
 * Drives one product row of an order or cart list, in one of two modes picked by showAddToCart.
 * When add-to-cart is shown, the row uses the shipped-to or picked-up-at wording, and the
 * product's stock flags set the button's text and enabled state. Otherwise the row uses ship-to or
 * store pickup wording with a pickup date. The add and edit commands and row selection reach out
 * only through the delegates and the navigation service given to the constructor.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.ViewModels.Shop;
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using System;
using System.Threading.Tasks;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class OrderDetailsCartProductCellViewModel : BaseProductCellViewModel, IHandleSelection
    {
        private bool _showEdit;
        private bool _isAddToCartVisible;
        private string _storePickupTitle;
        private string _storePickupDetail;
        private int _roundBottom;
        private ButtonStyle _addToCartStyle;

        /// <summary>
        /// Optional; when null, OnSelected completes without navigating.
        /// </summary>
        private readonly IMvxNavigationService _navigationService;
        /// <summary>
        /// DoAddToCart calls this with the product id; it defaults to null.
        /// </summary>
        private readonly Func<string, Task> _addToCart;
        private readonly Func<Task> _editItem;
        /// <summary>
        /// Both commands are built on first read and then reused.
        /// </summary>
        private IMvxAsyncCommand _addToCartCommand;
        private IMvxAsyncCommand _editBasketCommand;

        private bool _addToCartEnabled;
        private string _addToCartText;
        private bool _showDetailLabel;

        public string ShipToAddressTitle => Strings.ShipToAddress;
        public string EditButtonTitle => Strings.Edit;

        public bool ShowEdit
        {
            get => _showEdit;
            set => SetProperty(ref _showEdit, value);
        }

        public bool IsAddToCartVisible
        {
            get => _isAddToCartVisible;
            set => SetProperty(ref _isAddToCartVisible, value);
        }
        
        public ProductItem ProductItem { get; private set; }

        public string StorePickupTitle
        {
            get => _storePickupTitle;
            set => SetProperty(ref _storePickupTitle, value);
        }

        public string StorePickupDetail
        {
            get => _storePickupDetail;
            set => SetProperty(ref _storePickupDetail, value);
        }

        public int RoundBottom
        {
            get => _roundBottom;
            set => SetProperty(ref _roundBottom, value);
        }

        /// <summary>
        /// Starts true; SetHasRoundBottom is the only code here that clears it.
        /// </summary>
        private bool _showSeperator = true;
        public bool ShowSeperator
        {
            get => _showSeperator;
            set => SetProperty(ref _showSeperator, value);
        }

        public ButtonStyle AddToCartStyle
        {
            get => _addToCartStyle;
            set => SetProperty(ref _addToCartStyle, value);
        }

        public Func<Task> OnCellSelected => OnSelected;
        /// <summary>
        /// Exposes IsAddToCartVisible as the row's selection flag, so it follows the mode chosen in
        /// the constructor.
        /// </summary>
        public bool HandleSelection => IsAddToCartVisible;
        /// <summary>
        /// CanExecute reads AddToCartEnabled on each query, so a bound button sees a change only
        /// after RaiseCanExecuteChanged, as SetAddToCartButtonState does.
        /// </summary>
        public IMvxAsyncCommand AddToCartCommand =>
            _addToCartCommand ?? (_addToCartCommand =
                new MvxAsyncCommand(DoAddToCart, () => AddToCartEnabled));

        // A row made without an edit callback (order detail) gets a command that does nothing,
        // so reading it for a binding does not throw.
        public IMvxAsyncCommand EditCommand => 
            _editBasketCommand ?? (_editBasketCommand = new MvxAsyncCommand(_editItem ?? (() => Task.CompletedTask)));
        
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

        public bool ShowDetailLabel
        {
            get => _showDetailLabel;
            set => SetProperty(ref _showDetailLabel, value);
        }

        /// <summary>
        /// editCallback has no default but may be null, while addToCart and navigationService
        /// default to null. product and item are read right away, so they must be non-null.
        /// </summary>
        public OrderDetailsCartProductCellViewModel(ProductItem item, Product product, bool showEdit, Func<Task> editCallback, bool showAddToCart = false, Func<string, Task> addToCart = default, IMvxNavigationService navigationService = default)
        : base(product, null)
        {
            _navigationService = navigationService;
            ShowEdit = showEdit;
            IsAddToCartVisible = showAddToCart;
            this._addToCart = addToCart;
            this._editItem = editCallback;
            // Brand B and name N give "B - N"; a null or empty brand leaves just the name.
            Name = string.IsNullOrEmpty(product.Brand) ? product.Name : $"{product.Brand} - {product.Name}";
            // A price of 9.5 shows "$9.50".
            Price = $"${product.Price:F}";
            // Up to two decimals, with trailing zeros dropped: 2 gives "2", 1.5 gives "1.5" and
            // 1.256 gives "1.26".
            Quantity = item.Quantity.ToString("0.##");
            ProductItem = item;
            CanShowProductDetail = false;
            ShowDetailLabel = ProductItem.DeliveryMethod == DeliveryMethod.PickUpAtStore || ProductItem.DeliveryMethod == DeliveryMethod.PickUpAtStore;
            if (showAddToCart)
            {
                // A null delivery method counts as shipping, in this mode and in the other.
                if (ProductItem.DeliveryMethod == null || ProductItem.DeliveryMethod == DeliveryMethod.ShipToAddress)
                {
                    StorePickupTitle = Strings.ShippedToAddress;
                    StorePickupDetail = string.Empty;
                }
                else
                {
                    StorePickupTitle = Strings.PickedUpAt;
                    StorePickupDetail = product.Availability?.Store?.Name;
                }
                
                // The checks run in order, so an out-of-stock product shows the out-of-stock text
                // even if it is also in-store or pickup only. Only a product passing both checks
                // gets an enabled button.
                if (product.IsOutOfStock())
                {
                    SetAddToCartButtonState(Strings.OutOfStock, false);
                }
                else if (product.CIsInStoreOnly || product.CIsBopisOnly)
                {
                    SetAddToCartButtonState(Strings.InStoreOnly, false);
                }
                else
                {
                    SetAddToCartButtonState(Strings.AddtoCart, true);
                }
            }
            else
            {
                
                if (ProductItem.DeliveryMethod == null || ProductItem.DeliveryMethod == DeliveryMethod.ShipToAddress)
                {
                    StorePickupTitle = Strings.ShipToAddress;
                    StorePickupDetail = string.Empty;
                }
                else
                {
                    StorePickupTitle = Strings.StorePickup;
                    // A missing availability or pickup date puts "LATER" into the template; a
                    // missing store name is passed as null, which string.Format renders as empty.
                    StorePickupDetail = string.Format(Strings.InStorePickupAvailability, product.Availability?.PickupDate ?? "LATER", product.Availability?.Store?.Name);
                }
            }
        }

        /// <summary>
        /// Reading AddToCartCommand here creates the command if needed, so the constructor's first
        /// call builds it. Raising CanExecuteChanged makes bound buttons re-read AddToCartEnabled.
        /// </summary>
        protected void SetAddToCartButtonState(string text, bool enabled)
        {
            AddToCartText = text;
            AddToCartEnabled = enabled;
            AddToCartCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Sets a bottom radius of 10 and hides the separator; nothing here turns them back.
        /// </summary>
        public void SetHasRoundBottom()
        {
            RoundBottom = 10;
            ShowSeperator = false;
        }

        private Task OnSelected()
        {
            if (_navigationService == null)
                return Task.CompletedTask;
            // Opens product detail for this product id with ShowCartButton set.
            return _navigationService.Navigate<ProductDetailViewModel, ProductDetailParameter>(new ProductDetailParameter() {ProductId = Product.Id, ShowCartButton = true});
        }
        
        public Task DoAddToCart()
        {
            return _addToCart?.Invoke(Product.Id);
        }
    }
}
