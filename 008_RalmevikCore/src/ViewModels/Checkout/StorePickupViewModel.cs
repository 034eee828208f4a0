/*
 * Runs the checkout step where the shopper enters store pickup contact details and, optionally, a
 * separate person allowed to collect the order. Initialize builds eight entry cells and loads the
 * basket kept in the shared checkout state, or reuses it if already loaded. It then prefills the
 * contact fields and calls RefreshViewAsync to assemble the list. The pickup header cell toggles
 * ShowPickupPerson, and switching it off clears the pickup person on the server. The anchor button
 * validates the required fields and pushes the email, shipment contacts and pickup person to the
 * basket service. It then either closes back to the order summary or moves to the next step,
 * chosen by login state and basket contents.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Models.ModelState;
using System.Linq;
using Ralmevik.DTO.Salesforce;
using Ralmevik.Core.Models;
using Task = System.Threading.Tasks.Task;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.Tools.Extensions;
using MvvmCross.Commands;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.DTO;
using Ralmevik.DTO.Enums;

namespace Ralmevik.Core.ViewModels.Checkout
{
    public class StorePickupViewModel : BaseListViewModel, IMvxViewModel<CheckoutStep, bool>, ICheckoutViewModel
    {
        private EntryCellViewModel _contactFirstNameEntry;
        private EntryCellViewModel _contactLastNameEntry;
        private EntryCellViewModel _contactEmailEntry;
        private EntryCellViewModel _contactPhoneEntry;
        private EntryCellViewModel _pickupFirstNameEntry;
        private EntryCellViewModel _pickupLastNameEntry;
        private EntryCellViewModel _pickupEmailEntry;
        private EntryCellViewModel _pickupPhoneEntry;
        private PickupPersonHeaderCellViewModel _pickupPersonHeaderCellViewModel;
        /// <summary>
        /// Controls whether the four pickup-person cells are listed. It is set to true on load only
        /// when the basket already has a pickup person, and the header toggle changes it
        /// afterwards.
        /// </summary>
        public bool ShowPickupPerson { get; private set; }
        /// <summary>
        /// These explicit members expose the base class's services to code that sees this view
        /// model only as an ICheckoutViewModel.
        /// </summary>
        IMvxNavigationService ICheckoutViewModel.NavigationService => NavigationService;
        IAuthenticationService ICheckoutViewModel.AuthenticationService => AuthenticationService;
        IBasketService ICheckoutViewModel.BasketService => BasketService;
        Acr.UserDialogs.IUserDialogs ICheckoutViewModel.UserDialogs => UserDialogs;
        ILogger ICheckoutViewModel.Logger => Logger;
        ICustomerService ICheckoutViewModel.CustomerService => CustomerService;
        private string _anchorButtonTitle;
        public string AnchorButtonTitle
        {
            get => _anchorButtonTitle;
            set => SetProperty(ref _anchorButtonTitle, value);
        }

        private ButtonStyle _anchorButtonStyle;
        public ButtonStyle AnchorButtonStyle
        {
            get => _anchorButtonStyle;
            set => SetProperty(ref _anchorButtonStyle, value);
        }

        private IMvxAsyncCommand _anchorButtonCommand;
        public IMvxAsyncCommand AnchorButtonCommand =>
            _anchorButtonCommand ?? (
            _anchorButtonCommand = new MvxAsyncCommand(UpdatePickupPerson));

        /// <summary>What the screen's OK button runs: the anchor button's save-and-continue.</summary>
        public IMvxAsyncCommand DialogCloseCommand => AnchorButtonCommand;

        private CheckoutStep _checkoutStep;
        /// <summary>
        /// Holds the step that opened this screen, received in Prepare. The value OrderSummary
        /// makes saving close the screen instead of moving forward.
        /// </summary>
        private CheckoutStep _previousStep;
        /// <summary>
        /// Shared checkout state. Each basket service call below replaces the Basket stored here,
        /// so later steps see the latest server copy.
        /// </summary>
        private readonly IModelState<CheckoutState> _checkoutState;

        public StorePickupViewModel(IAggregatedServices aggregatesServices, IModelState<CheckoutState> checkoutState) : base(aggregatesServices)
        {
            ViewTitle = Strings.StorePickup;
            _checkoutState = checkoutState;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // Name fields accept letters, hyphen, period, apostrophe and space. The * quantifier
            // means an empty value matches the pattern itself.
            _contactFirstNameEntry = EntryCellViewModel.RequiredCell(
                title: Strings.First_Name,
                placeholderText: Strings.First_Name,
                regex: "^[a-zA-Z-.' ]*$",
                errorText: Strings.InvalidName);
            _contactFirstNameEntry.KeyboardAction = KeyboardAction.Next;

            _contactLastNameEntry = EntryCellViewModel.RequiredCell(
                title: Strings.Last_Name,
                placeholderText: Strings.Last_Name,
                regex: "^[a-zA-Z-.' ]*$",
                errorText: Strings.InvalidName);
            _contactLastNameEntry.KeyboardAction = KeyboardAction.Next;

            _contactEmailEntry = EntryCellViewModel.RequiredCell(
                title: Strings.Email,
                placeholderText: Strings.Email,
                regex: "EMAIL",
                errorText: $"{Strings.Email} {Strings.is_invalid}");
            _contactEmailEntry.KeyboardAction = KeyboardAction.Next;

            // Phone fields accept an optional "+" with one or two digits and a space, then 3-3-4
            // digits. The area code may be in parentheses, and the groups may be separated by a
            // space, dot or hyphen, so both "+1 (555) 123-4567" and "5551234567" match.
            _contactPhoneEntry = EntryCellViewModel.RequiredCell(
                title: Strings.Phone_Number,
                placeholderText: Strings.Phone_Number,
                regex: "^(\\+\\d{1,2}\\s)?\\(?\\d{3}\\)?[\\s.-]?\\d{3}[\\s.-]?\\d{4}$",
                errorText: Strings.Invalid_Phone_Number);
            // The phone fields get a phone keyboard instead of a Next keyboard action.
            _contactPhoneEntry.InputType = TextInputType.Phone;

            // The pickup cells use the same rules as the contact cells. They are created even
            // while hidden, so toggling only has to add them to the list.
            _pickupFirstNameEntry = EntryCellViewModel.RequiredCell(
                title: Strings.First_Name,
                placeholderText: Strings.First_Name,
                regex: "^[a-zA-Z-.' ]*$",
                errorText: Strings.InvalidName);
            _pickupFirstNameEntry.KeyboardAction = KeyboardAction.Next;

            _pickupLastNameEntry = EntryCellViewModel.RequiredCell(
                title: Strings.Last_Name,
                placeholderText: Strings.Last_Name,
                regex: "^[a-zA-Z-.' ]*$",
                errorText: Strings.InvalidName);
            _pickupLastNameEntry.KeyboardAction = KeyboardAction.Next;

            _pickupEmailEntry = EntryCellViewModel.RequiredCell(
                title: Strings.Email,
                placeholderText: Strings.Email,
                regex: "EMAIL",
                errorText: $"{Strings.Email} {Strings.is_invalid}");
            _pickupEmailEntry.KeyboardAction = KeyboardAction.Next;

            _pickupPhoneEntry = EntryCellViewModel.RequiredCell(
                title: Strings.Phone_Number,
                placeholderText: Strings.Phone_Number,
                regex: "^(\\+\\d{1,2}\\s)?\\(?\\d{3}\\)?[\\s.-]?\\d{3}[\\s.-]?\\d{4}$",
                errorText: Strings.Invalid_Phone_Number);
            _pickupPhoneEntry.InputType = TextInputType.Phone;

            await GetFromApi(
                async () =>
                {
                    // Ensure we have the basket field in the checkout state
                    _checkoutState.State.Basket = _checkoutState.State.Basket ?? await BasketService.GetCurrentBasketAsync();

                    // When the basket already has a store pickup contact, its values take
                    // precedence over both the account data and the basket-email fallbacks.
                    var storePickupContact = _checkoutState.State.Basket.GetStorePickupContact();

                    if (storePickupContact != null)
                    {
                        var customerInfo = _checkoutState.State.Basket.CustomerInfo;
                        _contactFirstNameEntry.Value = storePickupContact.FirstName;
                        _contactLastNameEntry.Value = storePickupContact.LastName;
                        _contactPhoneEntry.Value = storePickupContact.Phone;
                        // The email comes from the basket's customer info, not from the pickup
                        // contact.
                        _contactEmailEntry.Value = customerInfo?.Email;

                        // ShowPickupPerson is set to true only here, so a basket without a pickup
                        // person starts with the pickup section hidden.
                        if (_checkoutState.State.Basket.HasPickupPerson())
                        {
                            ShowPickupPerson = true;

                            _pickupFirstNameEntry.Value = _checkoutState.State.Basket.AuthorizedPickupPersonFirstName;
                            _pickupLastNameEntry.Value = _checkoutState.State.Basket.AuthorizedPickupPersonLastName;
                            _pickupEmailEntry.Value = _checkoutState.State.Basket.AuthorizedPickupPersonEmail;
                            _pickupPhoneEntry.Value = _checkoutState.State.Basket.AuthorizedPickupPersonPhone;
                        }
                    }
                    else if (SessionProvider.IsUserLoggedIn)
                    {
                        // If no store pickup contact available, prefill with logged in user contact info.
                        var customer = SessionProvider.Session.Customer;
                        _contactFirstNameEntry.Value = customer?.FirstName;
                        _contactLastNameEntry.Value = customer?.LastName;
                        // The home phone is preferred; the mobile number is used when the home
                        // phone is null or empty.
                        _contactPhoneEntry.Value = string.IsNullOrEmpty(customer.PhoneHome) ? customer.PhoneMobile : customer.PhoneHome;
                        _contactEmailEntry.Value = customer?.Email;
                    }
                    else
                    {
                        // Prefill email.
                        _contactEmailEntry.Value = _checkoutState.State.Basket.CustomerInfo.Email;
                    }
                });

            // The list is built only after the load, so it reflects the prefilled values and the
            // pickup toggle state.
            await RefreshViewAsync();
        }

        public override async Task OnApplicationForegrounded()
        {
            await base.OnApplicationForegrounded();
            // The cached basket is dropped and fetched again so that changes made while the app
            // was in the background are picked up.
            _checkoutState.State.Basket = null;
            await GetFromApi(async () =>
            {
                _checkoutState.State.Basket = await BasketService.GetCurrentBasketAsync();
            });
            await RefreshViewAsync();
        }

        /// <summary>
        /// Rebuilds the whole list on every call: a heading, the four contact cells, a new pickup
        /// header that carries the current toggle state, and then the pickup cells if they are
        /// shown.
        /// </summary>
        private Task RefreshViewAsync()
        {
            var baseList = new List<BaseCellViewModel>();

            baseList.Add(new TextHeaderCellViewModel(Strings.Contact, 17, Colors.Black, TextAlignment.LeftAndCenterVertical, TextStyleEnum.Semibold));
            baseList.Add(_contactFirstNameEntry);
            baseList.Add(_contactLastNameEntry);
            baseList.Add(_contactEmailEntry);
            baseList.Add(_contactPhoneEntry);

            _pickupPersonHeaderCellViewModel = new PickupPersonHeaderCellViewModel(ChangePickupPersonOption, ShowPickupPerson);
            baseList.Add(_pickupPersonHeaderCellViewModel);

            if (ShowPickupPerson)
            {
                // Pickup values are reloaded from the basket on every refresh, so unsaved text
                // typed into these cells is replaced by the basket's stored values.
                _pickupFirstNameEntry.Value = _checkoutState.State.Basket.AuthorizedPickupPersonFirstName;
                baseList.Add(_pickupFirstNameEntry);

                _pickupLastNameEntry.Value = _checkoutState.State.Basket.AuthorizedPickupPersonLastName;
                baseList.Add(_pickupLastNameEntry);

                _pickupEmailEntry.Value = _checkoutState.State.Basket.AuthorizedPickupPersonEmail;
                baseList.Add(_pickupEmailEntry);

                _pickupPhoneEntry.Value = _checkoutState.State.Basket.AuthorizedPickupPersonPhone;
                baseList.Add(_pickupPhoneEntry);
            }

            // This list is also what GetAllRequiredEntryFieldsAreValid inspects, so hidden pickup
            // cells are never validated.
            ListItems = baseList.ToObservableCollection();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Callers cannot await this method, so the server clear and the list refresh finish after
        /// it returns.
        /// </summary>
        private async void ChangePickupPersonOption(bool showPickupPerson)
        {
            ShowPickupPerson = showPickupPerson;

            // Turning the option off clears the pickup person on the server and keeps the basket
            // returned. Turning it on only shows the cells, and nothing is saved until the anchor
            // button runs.
            if (!showPickupPerson)
            {
                await GetFromApi(async () =>
                {
                    _checkoutState.State.Basket = await BasketService.ClearPickupPersonAsync();
                });

            }

            await RefreshViewAsync();
        }

        protected override bool GetAllRequiredEntryFieldsAreValid()
        {
            // A list that is null or empty counts as invalid, which blocks saving before
            // Initialize has built the cells.
            if (ListItems == null || !ListItems.Any())
            {
                return false;
            }
            var entryCells = ListItems.OfType<EntryCellViewModel>().Where(p => p.IsRequiredField);

            return IsEntryFieldsValid(entryCells);
        }



        /// <summary>
        /// Runs in order, inside one GetFromApi call: validate, update the email if it changed, set
        /// contacts on pickup shipments, save the pickup person, then close or navigate.
        /// </summary>
        private async Task UpdatePickupPerson()
        {
            // Prerequisites
            if (!GetAllRequiredEntryFieldsAreValid())
            {
                // Invalid input stops here, before any server call is made.
                return;
            }

            await GetFromApi(async () =>
            {
                // Update email
                if (!string.Equals(_checkoutState.State.Basket?.CustomerInfo?.Email, _contactEmailEntry.Value, StringComparison.InvariantCultureIgnoreCase))
                {
                    _checkoutState.State.Basket.CustomerInfo.Email = _contactEmailEntry.Value;
                    _checkoutState.State.Basket = await BasketService.UpdateBasketCustomerEmailAsync(_checkoutState.State.Basket.BasketId,
                        _checkoutState.State.Basket.CustomerInfo);
                }

                // Find other store pickup shipments with unused shipping address and set eligibility
                foreach (var shipment in _checkoutState.State.Basket.Shipments)
                {
                    if (shipment.DeliveryMethod.HasValue && shipment.DeliveryMethod != DeliveryMethod.ShipToAddress)
                    {
                        // The address on a pickup shipment is set to US before the shipment is
                        // sent.
                        if (shipment.ShippingAddress != null && shipment.ShippingAddress.CountryCode != CountryCodeEnum.US)
                        {
                            shipment.ShippingAddress.CountryCode = CountryCodeEnum.US;
                        }

                        _checkoutState.State.Basket = await BasketService.UpdateShipmentContactAsync(_checkoutState.State.Basket.BasketId,
                            _contactFirstNameEntry.Value, _contactLastNameEntry.Value, _contactPhoneEntry.Value, shipment, default);

                    }
                }

                // When the section is hidden, nothing about the pickup person is sent here.
                if (ShowPickupPerson)
                {
                    _checkoutState.State.Basket = await BasketService.UpdatePickupPersonAsync(_pickupFirstNameEntry.Value,
                        _pickupLastNameEntry.Value, _pickupPhoneEntry.Value, _pickupEmailEntry.Value);
                }

                // When the screen was opened from the order summary, it closes with true as its
                // result instead of moving on.
                if (_previousStep == CheckoutStep.OrderSummary)
                {
                    await NavigationService.Close(this, true);
                    return;
                }

                if (!SessionProvider.IsUserLoggedIn)
                {
                    await ContinueCheckoutForGuest();
                    return;
                }

                await ContinueCheckoutForUser();
            });
        }

        private Task ContinueCheckoutForGuest()
        {
            // Guests with only store pickup items go straight to adding a payment method; any
            // other basket leads to entering a shipping address.
            if (_checkoutState.State.Basket.HasStorePickupItemsOnly())
            {
                return NavigationService.Navigate<CheckoutAddPaymentMethodViewModel, CheckoutStep>(CheckoutStep.ContactAndPickupPerson);
            }
            else
            {
                var param = new CheckoutAddressParameter
                {
                    CheckoutStep = CheckoutStep.ShippingAddress,
                    PreviousCheckoutStep = CheckoutStep.ContactAndPickupPerson,
                };

                return NavigationService.Navigate<CheckoutAddOrEditAddressViewModel, CheckoutAddressParameter>(param);
            }
        }

        private async Task ContinueCheckoutForUser()
        {
            // UserHasAddresses is looked up only while it is still null. UserHasPayments and the
            // preferred address are refreshed on every call.
            _checkoutState.State.UserHasAddresses = _checkoutState.State.UserHasAddresses ?? await this.CustomerHasStoredAddressesAsync();

            // Payments count as available when the customer has stored payments or the device can
            // make payments.
            _checkoutState.State.UserHasPayments = await this.CustomerHasStoredPaymentsAsync() ||
                PlatformService.CanMakeDevicePayments();

            _checkoutState.State.UserPreferredAddress = await CustomerService.GetPreferredAddressOrDefaultAsync();

            // Pickup-only baskets skip the address steps: they go to the payment list if payments
            // are available, otherwise to adding a payment method.
            if (_checkoutState.State.Basket.HasStorePickupItemsOnly())
            {
                if (_checkoutState.State.UserHasPayments.Value)
                {
                    await NavigationService.Navigate<CheckoutPaymentMethodsViewModel, CheckoutPaymentMethodParameter>(new CheckoutPaymentMethodParameter { CheckoutStep = CheckoutStep.ContactAndPickupPerson });
                    return;
                }

                await NavigationService.Navigate<CheckoutAddPaymentMethodViewModel, CheckoutStep>(CheckoutStep.ContactAndPickupPerson);
                return;
            }

            // Other baskets go to the saved address list when the user has addresses, or to the
            // add-address form when not.
            if (_checkoutState.State.UserHasAddresses.Value)
            {
                await NavigationService.Navigate<CheckoutAddressListViewModel, CheckoutAddressParameter>(new CheckoutAddressParameter
                {
                    CheckoutStep = CheckoutStep.ShippingAddress,
                    PreviousCheckoutStep = CheckoutStep.ContactAndPickupPerson,
                });

                return;
            }

            await NavigationService.Navigate<CheckoutAddOrEditAddressViewModel, CheckoutAddressParameter>(new CheckoutAddressParameter
            {
                CheckoutStep = CheckoutStep.ShippingAddress,
                PreviousCheckoutStep = CheckoutStep.ContactAndPickupPerson,
            });
        }

        /// <summary>
        /// MvvmCross passes the opening step here before Initialize. The same value selects the
        /// anchor button's title.
        /// </summary>
        public void Prepare(CheckoutStep payload)
        {
            _previousStep = payload;
            AnchorButtonTitle = _previousStep == CheckoutStep.OrderSummary ? Strings.UpdatePickupPerson : Strings.Next;
        }

        /// <summary>
        /// Part of the IMvxViewModel&lt;TParameter, TResult&gt; contract; the navigation service
        /// uses it to deliver the result given to Close.
        /// </summary>
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // When the view is finishing and the result is still pending, the awaiting caller is
            // cancelled so it is not left waiting.
            if (viewFinishing && CloseCompletionSource != null && !CloseCompletionSource.Task.IsCompleted && !CloseCompletionSource.Task.IsFaulted)
            {
                CloseCompletionSource?.TrySetCanceled();
            }

            base.ViewDestroy(viewFinishing);
        }
    }
}
