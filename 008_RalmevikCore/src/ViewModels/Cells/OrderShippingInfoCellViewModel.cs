/*
 * Backs one checkout cell that shows a shipping or billing address and lets the user add, pick or
 * edit it, or report the billing checkbox. The full constructor fills the display text and
 * visibility flags from the passed address and the AddressSaved flag, and wraps four
 * caller-supplied callbacks in commands. Every address callback receives caf, a shared parameter
 * object that the ShippingAddress and addressDetailParameter setters replace. Those setters must
 * run before a command fires if the callback is to see an address, because the full constructor
 * leaves caf null. The binding aliases at the end pick which command the view shows.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System;
using System.Threading.Tasks;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class OrderShippingInfoCellViewModel: BaseCellViewModel
    {
        private readonly IAggregatedServices _aggregatedServices;
        private readonly Func<CheckoutAddressDetailParameter, Task> _AddAddressCallback;
        private readonly Func<CheckoutAddressDetailParameter, Task> _selectAddressCallback;
        private readonly Func<CheckoutAddressDetailParameter, Task> _UpdateAddressCallback;
        private readonly Func<bool, Task> _selectBillingAddressCallback;
        private IMvxAsyncCommand _addAddressCommand;
        private IMvxAsyncCommand _selectAddressCommand;
        private IMvxAsyncCommand _updateAddressCommand;
        private IMvxAsyncCommand _selectBillingAddressCommand;
        private string _address;
        private string _selectedAddressImage;
        private string _addressTitle;
        private bool _additionButtonVisibility;
        private bool _checkboxViewVisibility;
        private bool _billingAddressViewVisibility;
        private int _roundBottom;
        /// <summary>
        /// Value that SelectBillingAddressCommand hands to the billing callback.
        /// </summary>
        private bool BillingAddressChkBoxValue;
        /// <summary>
        /// Keeps the address object given to the full constructor.
        /// </summary>
        private CustomerAddress cae;
        public bool openStreetAddress;
        private readonly IAggregatedServices services;
        /// <summary>
        /// Address parameter passed to the add, select and update callbacks. Each of the two
        /// setters below replaces it as a whole.
        /// </summary>
        private CheckoutAddressDetailParameter caf;
        protected IMvxNavigationService NavigationService { get; }
        public IMvxAsyncCommand AddAddressCommand { get; }
        public IMvxAsyncCommand SelectAddressCommand { get; }
        public IMvxAsyncCommand UpdateAddressCommand { get; }
        public IMvxAsyncCommand SelectBillingAddressCommand { get; }

        public string UpdateAddressTitle { get; }
        public string AddAddressTitle { get; }
        public string Address
        {
            get => _address;
            set => SetProperty(ref _address, value);
        }
        public string SelectedAddressImage
        {
            get => _selectedAddressImage;
            set => SetProperty(ref _selectedAddressImage, value);
        }
        public string AddressTitle
        {
            get => _addressTitle;
            set => SetProperty(ref _addressTitle, value);
        }
        public bool AdditionButtonVisibility
        {
            get => _additionButtonVisibility;
            set => SetProperty(ref _additionButtonVisibility, value);
        }
        public bool CheckboxViewVisibility
        {
            get => _checkboxViewVisibility;
            set => SetProperty(ref _checkboxViewVisibility, value);
        }
        public bool BillingAddressViewVisibility
        {
            get => _billingAddressViewVisibility;
            set => SetProperty(ref _billingAddressViewVisibility, value);
        }
        public int RoundBottom
        {
            get => _roundBottom;
            set => SetProperty(ref _roundBottom, value);
        }
        /// <summary>
        /// Write-only. Converts a CustomerAddress into a new caf and turns every empty string into
        /// null, so callbacks see null rather than "". Country falls back to "USA" and CountryCode
        /// to "US" when empty. For example, Country "" becomes "USA". The title is copied from the
        /// current AddressTitle and NickName is always cleared.
        /// </summary>
        public CustomerAddress ShippingAddress
        {
            set
            {
                // A null address leaves the previous caf untouched.
                if (value == null)
                    return;

                caf = new CheckoutAddressDetailParameter()
                {
                    AddressFirstLine = string.IsNullOrEmpty(value.AddressFirstLine) ? null : value.AddressFirstLine,
                    AddressSecondLine = string.IsNullOrEmpty(value.AddressSecondLine) ? null : value.AddressSecondLine,
                    AddressTitle = _addressTitle,
                    NickName = null,
                    City = string.IsNullOrEmpty(value.City) ? null : value.City,
                    CompanyName = string.IsNullOrEmpty(value.CompanyName) ? null : value.CompanyName,
                    Country = string.IsNullOrEmpty(value.Country) ? "USA" : value.Country,
                    CountryCode = string.IsNullOrEmpty(value.CountryCode.ToString()) ? "US" : value.CountryCode.ToString(),
                    Email = string.IsNullOrEmpty(value.Email) ? null : value.Email,
                    FirstName = string.IsNullOrEmpty(value.FirstName) ? null : value.FirstName,
                    LastName = string.IsNullOrEmpty(value.LastName) ? null : value.LastName,
                    Phone = string.IsNullOrEmpty(value.Phone) ? null : value.Phone,
                    PostalCode = string.IsNullOrEmpty(value.PostalCode) ? null : value.PostalCode,
                    State = string.IsNullOrEmpty(value.State) ? null : value.State,
                    StateCode = string.IsNullOrEmpty(value.StateCode) ? null : value.StateCode,
                    PhoneType = string.IsNullOrEmpty(value.PhoneType) ? null : value.PhoneType,
                    PhoneExtension = string.IsNullOrEmpty(value.PhoneExtension) ? null : value.PhoneExtension,
                    FullPhone = value.FullPhone,
                };
            }
        }

        /// <summary>
        /// Replaces caf directly, with no normalisation of empty strings or country defaults. A
        /// null value is stored as it is.
        /// </summary>
        public CheckoutAddressDetailParameter addressDetailParameter
        {
            set
            {
                caf = value;
            }
        }

        /// <summary>
        /// The generic subclass hides this with its own `new` property, so code typed as the
        /// subclass reads a different completion source than code typed as this class.
        /// </summary>
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }

        public OrderShippingInfoCellViewModel(
            IAggregatedServices services,
            string title,
            CustomerAddress address,
            bool showBillingCheckBox,
            Func<CheckoutAddressDetailParameter, Task> AddAddressCallback,
            Func<CheckoutAddressDetailParameter, Task> selectAddressCallback,
            Func<CheckoutAddressDetailParameter, Task> updateAddressCallback,
            Func<bool, Task> selectBillingAddressCallback,
            bool isUserLogged,
            bool AddressSaved = false
        )
        {   
            AddressTitle = title;
            _AddAddressCallback = AddAddressCallback;
            _selectAddressCallback = selectAddressCallback;
            _UpdateAddressCallback = updateAddressCallback;
            _selectBillingAddressCallback = selectBillingAddressCallback;

            CheckboxViewVisibility = showBillingCheckBox;
            cae = address;

            // Without a saved address the cell shows placeholder text and the arrow image, and
            // hides the addition button. Hiding it also makes AddUpdateAddressCommand resolve to
            // the add command and HasAddress read false.
            if (!AddressSaved)
            {
                Address = "No address on file.";
                SelectedAddressImage = "arrow_black";
                AdditionButtonVisibility = false;
                RoundBottom = 0;
            }
            else
            {
                // The address must be non-null on this path. For example, "1 Main St", "Apt 2",
                // "Springfield", "IL", "US" and "62701" give "1 Main St,\nApt 2,\nSpringfield, IL,
                // US, 62701". An empty second line still leaves a lone comma line.
                Address = $"{address.AddressFirstLine},\n{address.AddressSecondLine},\n{address.City}, {address.StateCode}, {address.CountryCode}, {address.PostalCode}";
                SelectedAddressImage = "marker_check_black";
                AdditionButtonVisibility = true;
                // Sets HasRoundBottom to true. RoundBottom keeps its default of 0 on this path.
                SetHasRoundBottom();

                // The phone is appended on its own line only when it is not null, so an empty
                // phone still adds a blank line.
                if (address.Phone!=null)
                    Address = _address + $"\n{address.Phone}";
            }
            
            // The billing view and the billing checkbox are mutually exclusive.
            BillingAddressViewVisibility = !showBillingCheckBox;

            AddAddressCommand = new MvxAsyncCommand(async () =>
            {
                // When the callback is null, the command completes at once through
                // Task.CompletedTask.
                await (_AddAddressCallback?.Invoke(caf) ?? Task.CompletedTask);

            });

            SelectAddressCommand = new MvxAsyncCommand(async () =>
            {              
                // isUserLogged is captured at construction, so signing in later does not change
                // this cell. Signed-in users get the select callback, and guests are sent to the
                // add callback instead, both with caf.
                if (isUserLogged)
                {
                     await (selectAddressCallback?.Invoke(caf) ?? Task.CompletedTask);
                }
                else
                {
                     await (AddAddressCallback?.Invoke(caf) ?? Task.CompletedTask);                    
                }
            });

            UpdateAddressCommand = new MvxAsyncCommand(async () =>
            {
                await (updateAddressCallback?.Invoke(caf) ?? Task.CompletedTask);

            });


            SelectBillingAddressCommand = new MvxAsyncCommand(async () =>
            {
                // Passes the stored checkbox value, not caf.
                await (selectBillingAddressCallback?.Invoke(BillingAddressChkBoxValue) ?? Task.CompletedTask);

            });


        }
        /// <summary>
        /// Builds no commands and sets no text, so every command property stays null here. caf
        /// starts as an empty parameter rather than null.
        /// </summary>
        public OrderShippingInfoCellViewModel(IAggregatedServices services)
        {
            this.services = services;
            caf = new CheckoutAddressDetailParameter();
        }

        /// <summary>
        /// HasRoundBottom is only ever set to true in the shown code. RoundBottom is a separate
        /// integer.
        /// </summary>
        public void SetHasRoundBottom() => HasRoundBottom = true;

        private bool _hasRoundBottom;
        public bool HasRoundBottom { get => _hasRoundBottom; set => SetProperty(ref _hasRoundBottom, value); }

        /// <summary>
        /// The cast selects the IAggregatedServices overload, so the cell gets the lighter setup
        /// with null services.
        /// </summary>
        public OrderShippingInfoCellViewModel() : this((IAggregatedServices)null) { }

        // What its table cell binds: one add-or-update button (update once an address is on
        // file), the address list, and whether an address is on file.
        public IMvxAsyncCommand AddUpdateAddressCommand => AdditionButtonVisibility ? UpdateAddressCommand : AddAddressCommand;
        public IMvxAsyncCommand AddressDropDownCommand => SelectAddressCommand;
        /// <summary>
        /// These getters are computed from AdditionButtonVisibility and raise no change
        /// notification under their own names.
        /// </summary>
        public bool HasAddress => AdditionButtonVisibility;
        public bool CanAddAddress => !AdditionButtonVisibility;
    }

    /// <summary>
    /// Adds the typed MvvmCross view-model contract to the cell. Subclasses receive their parameter
    /// through Prepare.
    /// </summary>
    public abstract class OrderShippingInfoCellViewModel<TParameter, TResult> : OrderShippingInfoCellViewModel, IMvxViewModel<TParameter, TResult>
    {

        private TaskCompletionSource<object> _closeCompletionSource;
        /// <summary>
        /// Hides the base property with its own backing field, which ViewDestroy reads.
        /// </summary>
        public new TaskCompletionSource<object> CloseCompletionSource
        {
            get => _closeCompletionSource;
            set => _closeCompletionSource = value;
        }

        public abstract void Prepare(TParameter parameter);

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // When the view is finishing while the task is still pending, cancelling it releases
            // anything awaiting the result instead of leaving it waiting. TrySetCanceled returns
            // false rather than throwing if the task completed in the meantime.
            if (viewFinishing && _closeCompletionSource?.Task != null && !_closeCompletionSource.Task.IsCompleted && !_closeCompletionSource.Task.IsFaulted && !_closeCompletionSource.Task.IsCanceled)
                _closeCompletionSource?.TrySetCanceled();

            // Base teardown runs after the completion source is settled.
            base.ViewDestroy(viewFinishing);
        }

    }
}
