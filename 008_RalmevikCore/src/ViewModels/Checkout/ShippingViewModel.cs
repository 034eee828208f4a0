/*
 * Drives the shipping step of checkout by holding the step passed in at navigation and reloading
 * the current basket each time the view appears, unless a one-shot skip flag was set. It builds
 * input cells for the customer's name, email and phone, an additional pickup person, and a
 * shipping address, taking their values from three fields that must already be filled. A second
 * method later rewrites those cells' placeholders in place, so it depends on the builder having
 * run first. The checkout services it exposes are all read through one aggregated service object
 * given to the constructor.
 */
using Acr.UserDialogs;
using Flurl.Http;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Models.ModelState;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.Dialog;
using Ralmevik.DTO;
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices.Sensors;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Sharpbrake.Client.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Address = Ralmevik.DTO.Address;
using Basket = Ralmevik.DTO.Salesforce.Basket;
using Customer = Ralmevik.DTO.Salesforce.Customer;
using Store = Ralmevik.DTO.Salesforce.Store;

namespace Ralmevik.Core.ViewModels.Checkout
{
    /// <summary>
    /// Serves as the shipping checkout step: MvvmCross hands it a CheckoutStep on navigation, it
    /// returns a bool result, and it exposes its services to checkout helpers through
    /// ICheckoutViewModel.
    /// </summary>
    public class ShippingViewModel : BaseListViewModel, IMvxViewModel<CheckoutStep, bool>, ICheckoutViewModel
    {
        /// <summary>
        /// Source of every service reached through the explicit ICheckoutViewModel properties; kept
        /// alongside the base class's own copy so those properties can read it directly.
        /// </summary>
        private readonly IAggregatedServices _aggregatedServices;
        private bool IsAvailable;
        private IMvxAsyncCommand _checkoutCommand;
        private IMvxAsyncCommand _startShoppingCommand;
        private IMvxAsyncCommand _loginCommand;
        private IMvxAsyncCommand _signInButtonCommand;
        private IMvxAsyncCommand _JoinButtonCommand;
        private IMvxAsyncCommand _CloseCartCommand;
        private IMvxAsyncCommand _showRewardInfoAlert;
        private IMvxAsyncCommand _addressAptCommand;
        private IMvxAsyncCommand _registeredAdditionalPickupInfoCommand;
        private IMvxAsyncCommand _guestAdditionalPickupInfoCommand;

        private const int _rewardsDenominator = 20;
        private string _subtotalTitle;
        private string _checkoutButtonTitle;
        private bool IsAnchorViewVisible;
        private string _subtotal;
        private string _adjustedTotal;
        private bool _anchorViewVisible;
        private readonly IModelState<CheckoutState> _checkoutState;
        /// <summary>
        /// Step received in Prepare; nothing else in this class reads it.
        /// </summary>
        private CheckoutStep _parameter;
        private OrderAddress customerOrderAddressForUpdate;
        private Basket _initialBasket;
        /// <summary>
        /// One-shot flag: when true, the next ViewAppearing skips the basket reload and then clears
        /// the flag; ViewDestroy also clears it.
        /// </summary>
        private bool _skipViewAppearingReload;
        private string _storeId;
        private double adjustedTotal;
        private const int _maxNumberOfGiftCardsAllowedPerOrder = 6;
        private readonly Lazy<DeleteItemDialogViewModel> _deleteDialogViewModelLazy;
        private readonly Func<ProductItem, Task> _removeItemCallback;
        private Store _store;

        /// <summary>
        /// Explicit implementations, so these members are reachable only through an
        /// ICheckoutViewModel reference; all but the navigation service come from
        /// _aggregatedServices.
        /// </summary>
        IMvxNavigationService ICheckoutViewModel.NavigationService => NavigationService;
        IAuthenticationService ICheckoutViewModel.AuthenticationService => _aggregatedServices.AuthenticationService;
        IBasketService ICheckoutViewModel.BasketService => _aggregatedServices.BasketService;
        IUserDialogs ICheckoutViewModel.UserDialogs => _aggregatedServices.UserDialogs;
        ILogger ICheckoutViewModel.Logger => _aggregatedServices.Logger;
        ICustomerService ICheckoutViewModel.CustomerService => _aggregatedServices.CustomerService;
        public bool ShouldShowCartButton { get; private set; }

        /// <summary>
        /// Passes the same services to the base class and keeps them for the interface properties.
        /// </summary>
        public ShippingViewModel(IAggregatedServices services) : base(services)
        {
            _aggregatedServices = services;
        }

        /// <summary>The label of the guest's additional pickup person.</summary>
        private string GuestIdentificationPageTitle => "Add an additional pickup person";
        /// <summary>
        /// Each command property returns its backing field as it is at the moment of reading, so a
        /// binding sees whatever was stored there when it read.
        /// </summary>
        public IMvxAsyncCommand CheckoutCommand
        {
            get
            {
                return _checkoutCommand;
            }
        }

        public IMvxAsyncCommand StartShoppingCommand
        {
            get
            {
                return _startShoppingCommand;
            }
        }

        public IMvxAsyncCommand LoginCommand
        {
            get
            {
                return _loginCommand;
            }
        }

        public IMvxAsyncCommand SignInButtonCommand
        {
            get
            {
                return _signInButtonCommand;
            }
        }

        public IMvxAsyncCommand JoinButtonCommand
        {
            get
            {
                return _JoinButtonCommand;
            }
        }

        public IMvxAsyncCommand CloseCartCommand
        {
            get
            {
                return _CloseCartCommand;
            }
        }

        public IMvxAsyncCommand ShowRewardInfoAlert
        {
            get
            {
                return _showRewardInfoAlert;
            }
        }

        public IMvxAsyncCommand AddressAptCommand
        {
            get
            {
                return _addressAptCommand;
            }
        }

        public IMvxAsyncCommand RegisteredAdditionalPickupInfoCommand
        {
            get
            {
                return _registeredAdditionalPickupInfoCommand;
            }
        }
        public IMvxAsyncCommand GuestAdditionalPickupInfoCommand
        {
            get
            {
                return _guestAdditionalPickupInfoCommand;
            }
        }

        public string SubtotalTitle
        {
            set
            {

            }
        }

        public string CheckoutButtonTitle
        {
            set
            {

            }
        }

        // Is checkout button enabled/disabled.
        public bool CanCheckOut
        {
            set
            {

            }
        }

        public string Subtotal
        {
            set
            {

            }
        }

        public string AdjustedTotal
        {
            set
            {

            }
        }

        public bool AnchorViewVisible
        {
            set
            {

            }
        }

        public IMvxAsyncCommand CheckoutVisibilityCommand { get; }
        /// <summary>
        /// Public code can assign this callback, but only code inside this class can read it back.
        /// </summary>
        public Action<bool> OnCheckoutCommand { set; private get; }

        private PromoCodeCellViewModel promoCodeCell;
        private IMvxAsyncCommand _checkoutVisibilityCommand;
        private List<ProductItem> deliveryItems;
        private List<ProductItem> ShippingItems;

        private bool showAdditionalPickupView;
        private bool showGuestAdditionalPickupView;
        private bool showGuestAddressAptEntry;
        private bool isShippingAddressChange;
        private bool showCheckboxSelected;
        /// <summary>
        /// Cells built by loadAllEntryFeilds and later updated in place by UpdateSavedCustomerInfo;
        /// they stay null until the builder runs.
        /// </summary>
        private EntryCheckoutCellViewModel _firstNameEntry;
        private EntryCheckoutCellViewModel _lastNameEntry;
        private EntryCheckoutCellViewModel _emailEntry;
        private EntryCheckoutCellViewModel _phoneNumberEntry;
        private TextWithUnderlineCellViewModel _additionPickupPersonLabelEntry;
        private EntryCheckoutCellViewModel _additionPickupPersonFirstEntry;
        private EntryCheckoutCellViewModel _additionPickupPersonLastEntry;
        private EntryCheckoutCellViewModel _addressEntry;
        private TextWithUnderlineCellViewModel _addressAptLabelEntry;
        private EntryCheckoutCellViewModel _addressAptEntry;
        private EntryCheckoutCellViewModel _addressCityEntry;
        private EntryCheckoutCellViewModel _addressStateEntry;
        private EntryCheckoutCellViewModel _addressZipEntry;
        private RoundedBottomCheckboxCellViewModel _checkboxBillingAddress;

        private int Margin = 6;
        private List<CustomerAddress> AddInfoList;
        /// <summary>
        /// Supplies the address, apartment, city, state and postal code cells; it must be non-null
        /// before either cell method is called.
        /// </summary>
        private CustomerAddress ShippingAddress;
        private int selectedAddressIndex;
        private int AdditionalAddressCount;
        private OrderShippingInfoCellViewModel shippingInfoCell;
        /// <summary>
        /// Supplies the customer name, email and phone cells; it must be non-null before either
        /// cell method is called.
        /// </summary>
        private Ralmevik.DTO.Customer orderCustomerInfo;
        /// <summary>
        /// Supplies the additional pickup person's first and last name cells, with the same
        /// non-null requirement.
        /// </summary>
        private Ralmevik.DTO.Customer additionPickupPersonInfo;
        private List<BaseCellViewModel> items;
        private string ProductItemId;

        /// <summary>
        /// When the flag is false, it awaits a fresh basket load before clearing the flag. When the
        /// flag is true, it only clears it, so the appearance after a skipped one reloads again.
        /// </summary>
        public override async void ViewAppearing()
        {
            if (!_skipViewAppearingReload)
            {
                await BasketService.GetCurrentBasketAsync();
            }

            _skipViewAppearingReload = false;
        }

        /// <param name="parameter">Checkout step from previous view model</param>
        public void Prepare(CheckoutStep parameter)
        {
            _parameter = parameter;
        }

        /// <summary>
        /// Creates a new cell for every field, passing the same source value as both constructor
        /// arguments. Name, email, phone, pickup names, street, apartment and postal code show the
        /// info icon; city and state do not. Apartment and postal code both use the
        /// numbers-and-punctuation keyboard, but only the postal code is marked numeric. A null
        /// orderCustomerInfo, additionPickupPersonInfo or ShippingAddress throws
        /// NullReferenceException here.
        /// </summary>
        private void loadAllEntryFeilds()
        {
            _firstNameEntry = new EntryCheckoutCellViewModel(orderCustomerInfo.OrderFirstName, orderCustomerInfo.OrderFirstName, infoIconOn: true);
            _lastNameEntry = new EntryCheckoutCellViewModel(orderCustomerInfo.OrderLastName, orderCustomerInfo.OrderLastName, infoIconOn: true);
            _emailEntry = new EntryCheckoutCellViewModel(orderCustomerInfo.OrderEmail, orderCustomerInfo.OrderEmail, infoIconOn: true);
            _phoneNumberEntry = new EntryCheckoutCellViewModel(orderCustomerInfo.OrderPhone, orderCustomerInfo.OrderPhone, infoIconOn: true);
            _additionPickupPersonLabelEntry = new TextWithUnderlineCellViewModel(GuestIdentificationPageTitle, associatedCommand: GuestAdditionalPickupInfoCommand);
            _additionPickupPersonFirstEntry = new EntryCheckoutCellViewModel(additionPickupPersonInfo.OrderFirstName, additionPickupPersonInfo.OrderFirstName, infoIconOn: true);
            _additionPickupPersonLastEntry = new EntryCheckoutCellViewModel(additionPickupPersonInfo.OrderLastName, additionPickupPersonInfo.OrderLastName, infoIconOn: true);
            _addressEntry = new EntryCheckoutCellViewModel(ShippingAddress.Address1, ShippingAddress.Address1, infoIconOn: true);
            _addressAptLabelEntry = new TextWithUnderlineCellViewModel(StringConstants.CHECKOUT_SHIPPINGPAGE_FOOTER2, associatedCommand: AddressAptCommand);
            // Only the second argument turns a null Suite into an empty string; the first passes
            // Suite unchanged, so a null Suite reaches the cell as null there.
            _addressAptEntry = new EntryCheckoutCellViewModel(ShippingAddress.Suite, ShippingAddress?.Suite ?? "", infoIconOn: true, keyboardOption: EntryKeyboardType.NumbersAndPunctuation, isNumeric: false);
            _addressCityEntry = new EntryCheckoutCellViewModel(ShippingAddress.City, ShippingAddress.City);
            _addressStateEntry = new EntryCheckoutCellViewModel(ShippingAddress.StateCode, ShippingAddress.StateCode);
            _addressZipEntry = new EntryCheckoutCellViewModel(ShippingAddress.PostalCode, ShippingAddress.PostalCode, keyboardOption: EntryKeyboardType.NumbersAndPunctuation, infoIconOn: true, isNumeric: true);
            // The checkbox takes showCheckboxSelected as it stands at build time; later changes to
            // that field do not reach this cell.
            _checkboxBillingAddress = new RoundedBottomCheckboxCellViewModel(showCheckboxSelected);
        }

        /// <summary>
        /// Must run after loadAllEntryFeilds, since it sets Placeholder on the cells that method
        /// created and throws on any that are still null. It copies current values from the same
        /// three source fields and leaves the billing checkbox cell untouched.
        /// </summary>
        private void UpdateSavedCustomerInfo()
        {
            _firstNameEntry.Placeholder = orderCustomerInfo.OrderFirstName;
            _lastNameEntry.Placeholder = orderCustomerInfo.OrderLastName;
            _emailEntry.Placeholder = orderCustomerInfo.OrderEmail;
            _phoneNumberEntry.Placeholder = orderCustomerInfo.OrderPhone;
            // This label cell is replaced with a new instance instead of being updated, so any
            // list still holding the old instance keeps the old one.
            _additionPickupPersonLabelEntry = new TextWithUnderlineCellViewModel(GuestIdentificationPageTitle, associatedCommand: GuestAdditionalPickupInfoCommand);
            _additionPickupPersonFirstEntry.Placeholder = additionPickupPersonInfo.OrderFirstName;
            _additionPickupPersonLastEntry.Placeholder = additionPickupPersonInfo.OrderLastName;
            _addressEntry.Placeholder = ShippingAddress.Address1;
            _addressAptLabelEntry.Placeholder = StringConstants.CHECKOUT_SHIPPINGPAGE_FOOTER2;
            // A null Suite becomes an empty placeholder, but ShippingAddress itself is
            // dereferenced on other lines here, so it still has to be non-null.
            _addressAptEntry.Placeholder = ShippingAddress?.Suite ?? "";
            _addressCityEntry.Placeholder = ShippingAddress.City;
            _addressStateEntry.Placeholder = ShippingAddress.StateCode;
            _addressZipEntry.Placeholder = ShippingAddress.PostalCode;
        }

        /// <summary>
        /// Public get and set, typed object, so whatever completes it carries no typed result.
        /// </summary>
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // Reset this back to default to ensure that future view appearing reload from API happens since this might have been set to true by one of the commands.
            _skipViewAppearingReload = false;
            // Base teardown runs after the flag is cleared, so a later instance of this view
            // reloads the basket on its first appearance.
            base.ViewDestroy(viewFinishing);
        }
    }
}
