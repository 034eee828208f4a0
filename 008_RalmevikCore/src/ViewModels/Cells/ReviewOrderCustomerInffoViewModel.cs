/*
 * Builds the customer and delivery summary for the order review from the first shipment of the
 * cart held in the checkout state. ShowShippingInformation picks pickup or shipping mode and sets
 * the matching view visibility, the address title and name, and the additional pickup person's
 * names and controls. ShowPickupInformation fills the pickup text and a pickup contact from the
 * cart's customer, and it hides the additional-pickup controls outside pickup mode. Both methods
 * read the shared state each time they run, so their results follow what it holds at that moment.
 */
using Humanizer;
using Ralmevik.Core.Models;
using Ralmevik.Core.Models.ModelState;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using System.Runtime.CompilerServices;

namespace Ralmevik.Core.ViewModels.Cells
{
    using Ralmevik.Core.Interfaces;
    using System;
    using System.Threading.Tasks;
    using Ralmevik.Core.Tools.Enums;
    using Ralmevik.DTO.Salesforce;
    using MvvmCross;

    public partial class ReviewOrderCustomerInffoViewModel : BaseCellViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReviewOrderCustomerInffoViewModel(IAggregatedServices services,
            IModelState<CheckoutState> checkoutState, Func<ReviewOrderCustomerInffoViewModel, Task> EditInfoCallback)
        {
            // Services, checkout state and edit callback are kept as given. Nothing is read from
            // the checkout state until one of the Show methods runs.
            _aggregatedServices = services;
            _completeEditInfoCallback = EditInfoCallback;
            _checkoutState = checkoutState;
        }

        protected IMvxNavigationService NavigationService
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        public IMvxAsyncCommand CompleteEditInfoCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        private IMvxAsyncCommand _completeEditInfoCommand = default(IMvxAsyncCommand);
        private string _name = default(string);

        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._name = value;
        }

        private string _email = default(string);

        public string Email
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._email = value;
        }

        private string _mobileNumber = default(string);

        public string MobileNumber
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._mobileNumber = value;
        }

        private string _additionalpickupFirstName = default(string);

        public string AdditionalpickupFirstName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._additionalpickupFirstName = value;
        }

        private string _additionalpickupLastName = default(string);

        public string AdditionalpickupLastName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._additionalpickupLastName = value;
        }

        private bool _additionalPickUpButtonVisibility = default(bool);

        public bool AdditionalPickUpButtonVisibility
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._additionalPickUpButtonVisibility = value;
        }

        private bool _additionalPickUpFormVisibility = default(bool);

        public bool AdditionalPickUpFormVisibility
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._additionalPickUpFormVisibility = value;
        }

        public Shipment Shipment
        {
            get => this._shipment;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set => this._shipment = value;
        }

        public CheckoutStep AddressType
        {
            get => this._addressType;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set => this._addressType = value;
        }

        private string _addressTypeTitle = default(string);

        public string AddressTypeTitle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._addressTypeTitle = value;
        }

        private string _addressName = default(string);

        public string AddressName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._addressName = value;
        }

        private string _address = default(string);

        public string Address
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._address = value;
        }

        private string _cityStateZip = default(string);

        public string CityStateZip
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._cityStateZip = value;
        }

        private int _roundBottom = default(int);

        public int RoundBottom
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._roundBottom = value;
        }

        private bool _showSeperator = default(bool);

        public bool ShowSeperator
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._showSeperator = value;
        }

        private string _buttonTitle = default(string);

        public string ButtonTitle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._buttonTitle = value;
        }

        private bool _pickupViewVisibility = default(bool);

        public bool PickupViewVisibility
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._pickupViewVisibility = value;
        }

        private bool _shippingViewVisibility = default(bool);

        public bool ShippingViewVisibility
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._shippingViewVisibility = value;
        }

        public string EditButtonTitle
        {
            // Gives "Edit Store Info" for ContactAndPickupPerson and "Edit Shipping Info" for any
            // other step. It is computed on each read, so it follows later AddressType changes.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => "Edit " + (_addressType == CheckoutStep.ContactAndPickupPerson ? "Store" : "Shipping") + " Info";
        }

        public string AdditionalPickupButtonTitle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        public string FirstName;
        public string LastName;
        public string additionPersonFirstName;
        public string additionPersonLastName;
        private string _PickupText = default(string);

        public string PickupText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._PickupText = value;
        }

        public Contact PickupPerson
        {
            get => this._pickupPerson;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set => this._pickupPerson = value;
        }

        public System.Threading.Tasks.TaskCompletionSource<object> CloseCompletionSource
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._presentationClosedTaskCompletionSource = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowShippingInformation()
        {
            // Only the first shipment is used. The list needs at least one entry, because indexing
            // an empty list throws before the null check below.
            var shipment = _checkoutState.State.Order.Cart.Shipments[0];

            // A null first shipment leaves every property untouched.
            if (shipment == null)
            {
                return;
            }

            if (shipment.IsPickupMode)
            {
                AddressType = CheckoutStep.ContactAndPickupPerson;
            }
            else
            {
                AddressType = CheckoutStep.ShippingAddress;
            }

            // The two flags are set to opposite values, so exactly one of the pickup and shipping
            // views shows.
            PickupViewVisibility = shipment.IsPickupMode;
            ShippingViewVisibility = !shipment.IsPickupMode;

            // Without an address, mode and visibility are set, but the title, name and
            // additional-pickup values keep their earlier values.
            if (shipment.ShippingAddress == null)
            {
                return;
            }
            // Every branch below sets RoundBottom to 0 and hides the separator, so only the title
            // and the address name differ by case.
            if (shipment.IsPickupMode)
            {
                AddressTypeTitle = "Pick up in";

                // With no attributes in pickup mode, the address name is not assigned and keeps
                // its previous value.
                if (shipment.ShippingAddress.Attributes == null)
                {
                    RoundBottom = 0;
                    _showSeperator = false;
                }
                else
                {
                    if (!string.IsNullOrEmpty(shipment.ShippingAddress.Attributes.AreaName))
                    {
                        // Removes the exact-case text "Central Florida" from the area name,
                        // title-cases the rest with Humanizer, and prefixes a fixed store name.
                        AddressName = $"The Leslie's {shipment.ShippingAddress.Attributes.AreaName.Replace("Central Florida", "").Transform(To.TitleCase)}";
                        RoundBottom = 0;
                        _showSeperator = false;
                    }
                    else
                    {
                        AddressName = string.Empty;
                        RoundBottom = 0;
                        _showSeperator = false;
                    }
                }
            }
            else
            {
                AddressTypeTitle = "Ship to";
                // The address counts as present if either Address1 or Address has text, but only
                // the recipient's name is built here.
                if (string.IsNullOrEmpty(shipment.ShippingAddress.Address1) && string.IsNullOrEmpty(shipment.ShippingAddress.Address))
                {
                    AddressName = string.Empty;
                    RoundBottom = 0;
                    _showSeperator = false;
                }
                else
                {
                    // Joins first name, last name and middle initial in that order with single
                    // spaces. A null part becomes empty, so "F", "L" and null give "F L " with a
                    // trailing space.
                    AddressName = string.Format("{0} {1} {2}", shipment.ShippingAddress.FirstName, shipment.ShippingAddress.LastName, shipment.ShippingAddress.MiddleInitial);
                    RoundBottom = 0;
                    _showSeperator = false;
                }
            }

            // Adding variable in empty string
            additionPersonFirstName = string.Empty;
            additionPersonLastName = string.Empty;
            // Checked in both modes. Names are copied only when the team-text flag is set and a
            // first name is present, and the last name is then copied even if empty. With the flag
            // set but no first name, the add button shows instead of the form; otherwise both are
            // hidden.
            if (shipment.ShippingAddress.Attributes != null)
            {
                if (shipment.ShippingAddress.Attributes.sendPickupteamText)
                {
                    if (!string.IsNullOrEmpty(shipment.ShippingAddress.Attributes.additionalpickupFirstName))
                    {
                        additionPersonFirstName = shipment.ShippingAddress.Attributes.additionalpickupFirstName;
                        additionPersonLastName = shipment.ShippingAddress.Attributes.additionalpickupLastName;
                        AdditionalPickUpButtonVisibility = false;
                        AdditionalPickUpFormVisibility = true;
                    }
                    else
                    {
                        AdditionalPickUpButtonVisibility = true;
                        AdditionalPickUpFormVisibility = false;
                    }
                }
                else
                {
                    AdditionalPickUpFormVisibility = false;
                    AdditionalPickUpButtonVisibility = false;
                }
            }
            else
            {
                AdditionalPickUpFormVisibility = false;
                AdditionalPickUpButtonVisibility = false;
            }
            // Copied to the properties last, so the empty strings set above clear earlier names
            // when no additional person applies.
            AdditionalpickupFirstName = additionPersonFirstName;
            AdditionalpickupLastName = additionPersonLastName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowPickupInformation()
        {
            // Falls back to empty text when the first shipment has no address. Unlike
            // ShowShippingInformation, this method has no null check on the shipment, the customer
            // or its default profile, so all of them must exist.
            if (_checkoutState.State.Order.Cart.Shipments[0].ShippingAddress is object)
            {
                PickupText = _checkoutState.State.Order.Cart.Shipments[0].ShippingAddress.Name;
            }
            else
            {
                PickupText = string.Empty;
            }

            var customer = _checkoutState.State.Order.Cart.Customer;

            // Null or empty first name, last name and phone become empty strings, so none of these
            // three is null in the contact.
            PickupPerson = new()
            {
                FirstName = !string.IsNullOrEmpty(customer.DefaultProfile.FirstName) ? customer.DefaultProfile.FirstName : "",
                LastName = !string.IsNullOrEmpty(customer.DefaultProfile.LastName) ? customer.DefaultProfile.LastName : "",
                Phone = !string.IsNullOrEmpty(customer.MobileNumber) ? customer.MobileNumber : ""
            };

            // In pickup mode the additional-pickup controls keep whatever ShowShippingInformation
            // set. Only outside pickup mode are both hidden here.
            if (!_checkoutState.State.Order.Cart.Shipments[0].IsPickupMode)
            {
                AdditionalPickUpButtonVisibility = false;
                AdditionalPickUpFormVisibility = false;
            }
        }

        private Shipment _shipment = default(Shipment);
        private CheckoutStep _addressType = default(CheckoutStep);
        public OrderAddress customerOrderAddress = default(OrderAddress);
        private readonly IAggregatedServices _aggregatedServices = default(IAggregatedServices);

        private readonly Func<ReviewOrderCustomerInffoViewModel, Task> _completeEditInfoCallback
            = default(Func<ReviewOrderCustomerInffoViewModel, Task>);

        private Contact _pickupPerson = default(Contact);
        private readonly IModelState<CheckoutState> _checkoutState = default(IModelState<CheckoutState>);
    }
}
