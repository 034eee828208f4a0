/*
 * Backs one cart row: it shows the product's name and price, the cart line's quantity and delivery
 * choice, and two radio images for shipping to an address versus store pickup. Each user action
 * goes to a callback supplied by the owner of the list. Quantity, shipping-option and store
 * changes pass this cell, while removal passes only the item's id. Rebind can be called again with
 * a fresh item and product to refresh quantity, delivery text and radio images without building a
 * new cell. The constructor calls it once.
 */
using System.Threading.Tasks;
using Ralmevik.Core.Tools;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using Ralmevik.DTO.Enums;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class CartProductCellViewModel : BaseProductCellViewModel
    {
        public string ShipToAddressTitle => Strings.ShipToAddress;
        public string ChangeButtonTitle => Strings.Change;

        /// <summary>
        /// Resource names for the radio icons. Rebind copies one into each of the two
        /// selected-image properties, so exactly one option shows as checked.
        /// </summary>
        public string SelectedImageName => "ic_radio_button_checked";
        public string UnselectedImageName => "ic_radio_button_unchecked";

        /// <summary>
        /// Set by Rebind from the item's delivery method and flipped by DoChangeShippingOption. It
        /// raises no change notification, so bound views learn of a change only through the image
        /// properties.
        /// </summary>
        public bool ShipToAddress { get; private set; }

        string _shipToAddressSelectedImage;
        public string ShipToAddressSelectedImage
        {
            get => _shipToAddressSelectedImage;
            set
            {
                SetProperty(ref _shipToAddressSelectedImage, value);
            }
        }

        string _storePickupSelectedImage;
        public string StorePickupSelectedImage
        {
            get => _storePickupSelectedImage;
            set
            {
                SetProperty(ref _storePickupSelectedImage, value);
            }
        }

        string _removeLabel;
        public string RemoveLabel
        {
            get => _removeLabel;
            set
            {
                SetProperty(ref _removeLabel, value);
            }
        }

        string _shippingOptionTitle;
        public string ShippingOptionTitle
        {
            get => _shippingOptionTitle;
            set
            {
                SetProperty(ref _shippingOptionTitle, value);
            }
        }

        string _shippingOptionDetail;

        public string ShippingOptionDetail
        {
            get => _shippingOptionDetail;
            set
            {
                SetProperty(ref _shippingOptionDetail, value);
            }
        }

        string _storePickupTitle;

        public string StorePickupTitle
        {
            get => _storePickupTitle;
            set
            {
                SetProperty(ref _storePickupTitle, value);
            }
        }

        string _storePickupDetail;

        public string StorePickupDetail
        {
            get => _storePickupDetail;
            set
            {
                SetProperty(ref _storePickupDetail, value);
            }
        }

        /// <summary>
        /// Taken from the product's CIsBopisOnly flag. When true, it stops DoChangeShippingOption
        /// from flipping ShipToAddress.
        /// </summary>
        bool _isInStoreOnly;
        public bool IsInStoreOnly
        {
            get => _isInStoreOnly;
            set
            {
                SetProperty(ref _isInStoreOnly, value);
            }
        }

        /// <summary>
        /// Owner-supplied handlers. Each command below is created on first read and the same
        /// instance is reused afterwards.
        /// </summary>
        readonly System.Func<CartProductCellViewModel, Task> _quantityChangeCallback;

        IMvxAsyncCommand _changeQuantityCommand;
        public IMvxAsyncCommand ChangeQuantityCommand
        {
            get => _changeQuantityCommand ?? (_changeQuantityCommand = new MvxAsyncCommand(DoChangeQuantity));
        }

        /// <summary>
        /// Receives only the line item's ItemId, unlike the other callbacks, which get the whole
        /// cell.
        /// </summary>
        readonly System.Func<string, Task> _removeItemCallback;

        IMvxAsyncCommand _removeCommand;
        public IMvxAsyncCommand RemoveCommand
        {
            get => _removeCommand ?? (_removeCommand = new MvxAsyncCommand(DoRemoveItem));
        }

        readonly System.Func<CartProductCellViewModel, Task> _changeShippingOptionCallback;

        IMvxAsyncCommand _changeShippingOptionCommand;
        public IMvxAsyncCommand ChangeShippingOptionCommand
        {
            get => _changeShippingOptionCommand ?? (_changeShippingOptionCommand = new MvxAsyncCommand(DoChangeShippingOption));
        }

        readonly System.Func<CartProductCellViewModel, Task> _changeStoreCallback;

        IMvxAsyncCommand _changeStoreCommand;
        public IMvxAsyncCommand ChangeStoreCommand
        {
            get => _changeStoreCommand ?? (_changeStoreCommand = new MvxAsyncCommand(DoChangeStore));
        }

        public bool IsAddToCartVisible => false;

        /// <summary>
        /// The entire view model reflects the product in this object. Update the quantity using that object.
        /// </summary>
        public ProductItem ProductItem { get; private set; }

        /// <summary>
        /// The callbacks are stored before Rebind runs. The base receives the product and the
        /// product-details callback.
        /// </summary>
        public CartProductCellViewModel(
            ProductItem item,
            Product product,
            System.Func<CartProductCellViewModel, Task> quantityChangeCallback,
            System.Func<string, Task> removeItemCallback,
            System.Func<CartProductCellViewModel, Task> changeShippingOptionCallback,
            System.Func<CartProductCellViewModel, Task> changeStoreCallback,
            System.Func<string, Task> showProductDetails) : base(product, showProductDetails)
        {
            _quantityChangeCallback = quantityChangeCallback;

            _removeItemCallback = removeItemCallback;
            _changeShippingOptionCallback = changeShippingOptionCallback;
            _changeStoreCallback = changeStoreCallback;
            ShippingOptionTitle = Strings.ShipToAddress;
            RemoveLabel = Strings.Remove;
            IsInStoreOnly =  product.CIsBopisOnly;


            // Brand and name are joined with a dash, so brand "Acme" and name "Filter" give "Acme
            // - Filter". A null or empty brand leaves just the name.
            Name = string.IsNullOrEmpty(product.Brand) ? product.Name : product.Brand + " - " + product.Name;

            // The "F" format uses the current culture's default number of decimals, two for most
            // cultures, so 12.5 shows as "$12.50".
            Price = "$" + product.Price.ToString("F");

            CanShowProductDetail = true;

            // ShipToAddress is decided again inside Rebind from item.DeliveryMethod, so it follows
            // the item whatever the first argument is.
            Rebind(item.DeliveryMethod == DeliveryMethod.ShipToAddress, item, product);
        }

        public Task DoChangeQuantity()
        {
            return _quantityChangeCallback.Invoke(this);
        }

        public Task DoRemoveItem()
        {
            return _removeItemCallback.Invoke(ProductItem.ItemId);
        }

        public Task DoChangeShippingOption()
        {
            //You cant ship to in store only products, this another backup in order for mobile.
            if (!IsInStoreOnly)
                ShipToAddress = !ShipToAddress;
            return _changeShippingOptionCallback.Invoke(this);
        }

        public void Rebind(bool shipToAddress, ProductItem item, Product product)
        {
            ShipToAddress = shipToAddress;

            // The "0.##" format drops trailing zeros: a whole quantity of 2 shows as "2", and a
            // fractional one keeps at most two decimals.
            Quantity = item.Quantity.ToString("0.##");
            ProductItem = item;

            // A missing delivery method counts as shipping to the address. In this branch the
            // pickup detail is the generic in-store availability text.
            if (item.DeliveryMethod == DeliveryMethod.ShipToAddress || !item.DeliveryMethod.HasValue)
            {
                ShipToAddress = true;
                StorePickupTitle = Strings.StorePickup;
                StorePickupDetail = Strings.InStoreAvailability;
            }
            else
            {
                ShipToAddress = false;
                StorePickupTitle = Strings.StorePickup;

                if (item.DeliveryMethod == DeliveryMethod.PickUpAtStore || item.DeliveryMethod == DeliveryMethod.PickUpAtStore)
                {
                    // The localized template is filled with the pickup date, or the literal
                    // "LATER" when the availability or its date is null, and with the store name,
                    // which may be null.
                    StorePickupDetail = string.Format(Strings.InStorePickupAvailability, product.Availability?.PickupDate ?? "LATER", product.Availability?.Store?.Name);
                }
                else
                {
                    StorePickupDetail = Strings.InStoreAvailability;
                }
            }

            // Exactly one radio shows as checked: shipping gets the selected image when
            // ShipToAddress is true, and store pickup gets it otherwise.
            ShipToAddressSelectedImage = ShipToAddress ? SelectedImageName : UnselectedImageName;
            StorePickupSelectedImage = ShipToAddress ? UnselectedImageName : SelectedImageName;
       }

        public Task DoChangeStore()
        {
            return _changeStoreCallback.Invoke(this);
        }
    }
}
