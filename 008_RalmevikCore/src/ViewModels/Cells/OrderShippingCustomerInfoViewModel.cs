/*
 * Shows the customer's contact details on an order screen and drives an additional-pickup form.
 * The constructor joins first and last name, formats the phone number, copies the names into the
 * additional-pickup fields and sets three visibility flags. The edit command passes this instance
 * to the owner's callback. The additional-pickup command toggles the form locally and hides its
 * button once the form opens. Settable properties raise change notifications, so each constructor
 * assignment also notifies.
 */
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Interfaces;
using MvvmCross.Commands;
using Ralmevik.Core.Tools.Extensions;
using MvvmCross.Navigation;
using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.Core.ViewModels.Cells;

    public class OrderShippingCustomerInfoViewModel : BaseCellViewModel
    {
        private readonly IAggregatedServices _aggregatedServices;
        protected IMvxNavigationService NavigationService { get; }
        private readonly Func<OrderShippingCustomerInfoViewModel, Task> _editInfoCallback;
        private readonly Func<OrderShippingCustomerInfoViewModel, Task> _additionalpickupCallback;
        IMvxAsyncCommand _editInfoCommand;
        IMvxAsyncCommand _additionalpickupCommand;
        string _name;
        string _email;
        string _mobileNumber;
        string _additionalpickupFirstName;
        string _additionalpickupLastName;


    public string FirstName;
    public string LastName;
    string _PickupText;

        public OrderShippingCustomerInfoViewModel(IAggregatedServices services, string firstName,
            string lastName, string email, string mobileNumber, bool hasShippingItems, bool showAdditionalPickupView,
            Func<OrderShippingCustomerInfoViewModel, Task> EditInfoCallback, Func<OrderShippingCustomerInfoViewModel, Task> AdditionalpickupCallback)
        {
            _aggregatedServices = services;
            _editInfoCallback = EditInfoCallback;
            _additionalpickupCallback = AdditionalpickupCallback;
            // Created once here; the private setters keep outside code from swapping them.
            EditInfoCommand = new MvxAsyncCommand(OnEditInfoCommand);
            AdditionalpickupCommand = new MvxAsyncCommand(OnAdditionalpickupCommand);
            // A null last name leaves a trailing space, e.g. "first " for ("first", null).
            Name = $"{firstName} {lastName}";
            var formattedMobilenumber = string.Join("-", mobileNumber.ToPhoneNumberFormattedString());
            Email = email;
            MobileNumber = formattedMobilenumber;
            AdditionalpickupFirstName = firstName;
            AdditionalpickupLastName = lastName;
            AdditionalPickUpFormVisibility = false;
            // Shipping details show only when the caller reports shipping items.
            ShippingInfoVisibility = hasShippingItems;
            // Depends on the form flag set just above; with the form closed this reduces to
            // showAdditionalPickupView.
            AdditionalPickUpButtonVisibility = showAdditionalPickupView && !AdditionalPickUpFormVisibility;
        }

        /// <summary>
        /// Contains no await, so it finishes synchronously and returns a completed task.
        /// </summary>
        private async Task OnAdditionalpickupCommand()
    {
        // Trace: form false and button true become form true and button false. A second run closes
        // the form but leaves the button hidden, since nothing here sets it back to true.
        AdditionalPickUpFormVisibility = !AdditionalPickUpFormVisibility;
        if (AdditionalPickUpFormVisibility == true) { AdditionalPickUpButtonVisibility = false; }
    }
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public IMvxAsyncCommand EditInfoCommand
        {
            get => _editInfoCommand;
            private set
            {
                _editInfoCommand = value;
                RaisePropertyChanged(() => EditInfoCommand);
            }
        }
        public IMvxAsyncCommand AdditionalpickupCommand
        {
            get => _additionalpickupCommand;
            private set
            {
                _additionalpickupCommand = value;
                RaisePropertyChanged(() => AdditionalpickupCommand);
            }
        }

        bool _additionalPickUpButtonVisibility, _additionalPickUpFormVisibility, _shippingInfoVisibility;

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                RaisePropertyChanged(() => Name);
            }
        }
        public string Email
        {
            get => _email;
            set
            {
                _email = value;
                RaisePropertyChanged(() => Email);
            }
        }

        public string MobileNumber
        {
            get => _mobileNumber;
            set
            {
                _mobileNumber = value;
                RaisePropertyChanged(() => MobileNumber);
            }
        }

    public string AdditionalpickupFirstName
    {
        get => _additionalpickupFirstName;
        set
        {
            _additionalpickupFirstName = value;
            RaisePropertyChanged(() => AdditionalpickupFirstName);
        }
    }

    public string AdditionalpickupLastName
    {
        get => _additionalpickupLastName;
        set
        {
            _additionalpickupLastName = value;
            RaisePropertyChanged(() => AdditionalpickupLastName);
        }
    }

    public bool AdditionalPickUpButtonVisibility
        {
            get => _additionalPickUpButtonVisibility;
            set { _additionalPickUpButtonVisibility = value; RaisePropertyChanged(() => AdditionalPickUpButtonVisibility); }
        }

        public bool AdditionalPickUpFormVisibility
        {
            get => _additionalPickUpFormVisibility;
            set { _additionalPickUpFormVisibility = value; RaisePropertyChanged(() => AdditionalPickUpFormVisibility); }
        }

        public bool ShippingInfoVisibility
        {
            get => _shippingInfoVisibility;
            set { _shippingInfoVisibility = value; RaisePropertyChanged(() => ShippingInfoVisibility); }
        }

        /// <summary>
        /// Passes this cell so the owner can read its fields; a null EditInfoCallback makes this
        /// throw.
        /// </summary>
        private async Task OnEditInfoCommand()
        {
            await _editInfoCallback(this);
        }

    

        /// <summary>
        /// Computed on every read; ToUpper uses the current culture's casing rules.
        /// </summary>
        public string EditButtonTitle => AppResource.EditInfoHeader.ToUpper();

    public string AdditionalPickupButtonTitle => AppResource.AdditionalPickupInfoHeader.ToUpper();

    public string PickupText
    {
        get => _PickupText;
        set { _PickupText = value; RaisePropertyChanged(() => PickupText); }
    }
}
