/*
 * Builds and runs a form that adds a new customer address or edits an existing one. `Initialize`
 * creates the entry cells and puts them in `ListItems` in order. When the subclass supplies an
 * existing address, it fills the cells from that address. Saving validates the cells, copies them
 * into an address and either updates or creates it through the customer service, then closes the
 * screen with that address as the result. Deleting asks for confirmation first. Focusing the
 * street field opens an address-suggestion screen whose result overwrites the location fields. The
 * entry fields are created in `Initialize`, so saving depends on it having run.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels.Account
{
    /// <summary>
    /// `TParameter` is the navigation parameter handed to `Prepare`, and the close result is the
    /// saved `CustomerAddress`.
    /// </summary>
    public abstract class BaseAddOrEditAddressViewModel<TParameter> : BaseListViewModel, IMvxViewModel<TParameter, CustomerAddress> where TParameter : new()
    {
        protected EntryCellViewModel addressIdEntry;
        protected EntryCellViewModel firstNameEntry;
        protected EntryCellViewModel lastNameEntry;
        protected EntryCellViewModel phoneNumberEntry;
        protected EntryCellViewModel streetAddressEntry;
        protected EntryCellViewModel addressLine2Entry;
        protected EntryCellViewModel cityEntry;
        protected EntryCellViewModel stateEntry;
        protected EntryCellViewModel zipCodeEntry;

        protected ToggleCellViewModel preferredCell;

        private IMvxAsyncCommand _saveCommand;
        private IMvxAsyncCommand _deleteCommand;

        /// <summary>
        /// Captured once in `Initialize` from the existing address. Update and delete use this
        /// original id even if the user edits the title entry, whose new value goes into the
        /// address body.
        /// </summary>
        protected string addressId;

        protected abstract CustomerAddress customerAddress { get; }

        /// <summary>
        /// True when the subclass supplies an address. This decides the title, update versus create
        /// on save, the analytics event and, by default, whether deleting is offered.
        /// </summary>
        protected bool isEdit => customerAddress != null;

        public virtual bool CanDeleteAddress => isEdit;

        /// <summary>
        /// False when the subclass supplied no toggle cell.
        /// </summary>
        public virtual bool GetIsPreferred => preferredCell?.Enabled ?? false;


        /// <summary>
        /// Each command is created on first access and the same instance is reused afterwards.
        /// </summary>
        public IMvxAsyncCommand SaveCommand => _saveCommand ?? (_saveCommand = new MvxAsyncCommand(DoSave));

        public IMvxAsyncCommand DeleteCommand => _deleteCommand ?? (_deleteCommand = new MvxAsyncCommand(DoDelete));


        protected BaseAddOrEditAddressViewModel(IAggregatedServices aggregatesServices) : base(aggregatesServices)
        { }


        public override async Task Initialize()
        {
            await base.Initialize();
            addressId = customerAddress?.AddressId;
            SetViewTitle();
            // Always created, even for guests who never see it, because later code sets its
            // `MaxLength` and, when editing, its `Value` without a null check.
            addressIdEntry = EntryCellViewModel.RequiredCell(Strings.AddressTitle, Strings.AddressTitle, "^[a-zA-Z-.' ]*$", Strings.InvalidName);

            firstNameEntry = EntryCellViewModel.RequiredCell(Strings.First_Name, Strings.First_Name, "^[a-zA-Z-.' ]*$", Strings.InvalidName);
            firstNameEntry.KeyboardAction = KeyboardAction.Next;


            lastNameEntry = EntryCellViewModel.RequiredCell(Strings.Last_Name, Strings.Last_Name, "^[a-zA-Z-.' ]*$", Strings.InvalidName);
            lastNameEntry.KeyboardAction = KeyboardAction.Next;


            phoneNumberEntry = EntryCellViewModel.RequiredCell(Strings.Phone_Number, Strings.Phone_Number, "^(\\+\\d{1,2}\\s)?\\(?\\d{3}\\)?[\\s.-]?\\d{3}[\\s.-]?\\d{4}$", Strings.Invalid_Phone_Number);
            phoneNumberEntry.InputType = TextInputType.Phone;
            phoneNumberEntry.KeyboardAction = KeyboardAction.Next;


            streetAddressEntry = EntryCellViewModel.RequiredCell(Strings.Street_Address, Strings.Street_Address);
            streetAddressEntry.OnReceivedFocus = new MvxAsyncCommand(DoNavigateToAddressSuggestionAsync);
            streetAddressEntry.KeyboardAction = KeyboardAction.Next;


            addressLine2Entry = new EntryCellViewModel(Strings.Apt_Suite_Other, Strings.Apt_Suite_Other);
            addressLine2Entry.KeyboardAction = KeyboardAction.Next;


            cityEntry = EntryCellViewModel.RequiredCell(Strings.City, Strings.City);

            cityEntry.KeyboardAction = KeyboardAction.Next;

            stateEntry = EntryCellViewModel.RequiredCell(Strings.State, Strings.State);
            stateEntry.KeyboardAction = KeyboardAction.Next;

            zipCodeEntry = EntryCellViewModel.RequiredCell(Strings.Zipcode, Strings.Zipcode_placeholder);

            zipCodeEntry.InputType = TextInputType.Zip;
            zipCodeEntry.KeyboardAction = KeyboardAction.Done;

            // Chained assignment gives all six of these cells a limit of 256. The phone, state and
            // zip cells keep their own defaults.
            addressIdEntry.MaxLength = firstNameEntry.MaxLength = lastNameEntry.MaxLength = streetAddressEntry.MaxLength = addressLine2Entry.MaxLength = cityEntry.MaxLength = 256;

            var items = new ObservableCollection<BaseCellViewModel>
            {
                firstNameEntry,
                lastNameEntry,
                phoneNumberEntry,
                streetAddressEntry,
                addressLine2Entry,
                cityEntry,
                stateEntry,
                zipCodeEntry,
            };

            // Only logged-in users see the title field, placed first. For guests,
            // `GetEnteredAddress` sends an empty id instead of reading it.
            if (IsUserLoggedIn)
            {
                items.Insert(0, addressIdEntry);
            }

            // The subclass may return null. In that case no toggle row is added and
            // `GetIsPreferred` reports false.
            preferredCell = GetToggleCellViewModel();

            if (preferredCell != null)
            {
                items.Add(preferredCell);
            }

            var saveCell = new ButtonCellViewModel(Strings.Save, SaveCommand, ButtonStyle.Primary);
            items.Add(saveCell);


            ListItems = items;

            // Cells are filled after `ListItems` is set. The `Value` setters run on the same
            // objects the list holds.
            if (customerAddress != null)
            {
                addressIdEntry.Value = customerAddress.AddressId;
                firstNameEntry.Value = customerAddress.FirstName;
                lastNameEntry.Value = customerAddress.LastName;
                phoneNumberEntry.Value = customerAddress.Phone;
                streetAddressEntry.Value = customerAddress.Address1;
                addressLine2Entry.Value = customerAddress.Address2;
                cityEntry.Value = customerAddress.City;
                stateEntry.Value = customerAddress.StateCode;
                zipCodeEntry.Value = customerAddress.PostalCode;

                if (preferredCell != null)
                {
                    preferredCell.Enabled = customerAddress.Preferred;
                }
            }
        }


        public abstract void Prepare(TParameter parameter);


        protected virtual void SetViewTitle()
        {
            ViewTitle = isEdit ? Strings.Edit_Address : Strings.Add_New_Address;
        }


        protected virtual async Task DoSave()
        {
            // The `||` short-circuits, so the optional-field check runs only if the required
            // fields pass. Nothing is sent when either check fails.
            if (!GetAllRequiredEntryFieldsAreValid() || !GetAllOptionalEntryFieldsAreValid())
            {
                return;
            }

            await GetFromApi(async () =>
            {
                var address = GetEnteredAddress();

                if (isEdit)
                {
                    // The update keys on the captured `addressId`. The locally built address, not
                    // a server response, is what gets passed on.
                    await CustomerService.UpdateAddressAsync(addressId, address);
                }
                else
                {
                    // On create, the service's returned address replaces the local one, so the
                    // screen closes with what the service returned.
                    address = await CustomerService.CreateAddressAsync(address);
                }

                await OnAddressUpdatedOrSaved(address);
            });
        }


        public virtual Task OnAddressUpdatedOrSaved(CustomerAddress address)
        {
            return CloseScreenAsync(address);
        }

        protected virtual Task CloseScreenAsync(CustomerAddress address)
        {
            // The analytics event name depends on `isEdit`, which is evaluated at close time.
            TrackEvent("Click", isEdit ? AnalyticsHelper.EditAddressEvet : AnalyticsHelper.AddAddressEvent);
            return NavigationService.Close(this, address);
        }
        

        protected abstract ToggleCellViewModel GetToggleCellViewModel();

        protected async Task DoDelete()
        {
            var proceed = await UserDialogs.ConfirmAsync(Strings.Are_you_sure_you_want_to_delete_this_address_, Strings.Delete_Address, Strings.Yes, Strings.No);

            if (!proceed)
            {
                return;
            }

            await GetFromApi(async () =>
            {
                // A successful delete closes the screen without a result, unlike save, which
                // returns the address.
                await CustomerService.DeleteAddressAsync(addressId);

                await NavigationService.Close(this);
            });
        }

        protected CustomerAddress GetEnteredAddress()
        {
            // When editing, the supplied address object is changed in place rather than copied.
            // Its fields hold the typed values even if the API call that follows fails.
            var address = customerAddress ?? new CustomerAddress();

            address.AddressId = IsUserLoggedIn ? addressIdEntry.Value : "";
            address.FirstName = firstNameEntry.Value;
            address.LastName = lastNameEntry.Value;
            address.Phone = phoneNumberEntry.Value;
            address.Address1 = streetAddressEntry.Value;
            address.Address2 = addressLine2Entry.Value;
            address.City = cityEntry.Value;
            address.StateCode = stateEntry.Value;
            address.PostalCode = zipCodeEntry.Value;
            address.Preferred = GetIsPreferred;

            return address;
        }

        private async Task DoNavigateToAddressSuggestionAsync()
        {
            // When editing, the suggestion screen is seeded with the existing address. In add mode
            // it opens with null.
            var viewModel = customerAddress != null ? Address.FromCustomerAddress(customerAddress) : null;

            var result = await NavigationService.Navigate<AddressSuggestionViewModel, Address, Address>(viewModel);

            if (result != null)
            {
                streetAddressEntry.Value = result.Address_1;
                addressLine2Entry.Value = result.Address_2;
                cityEntry.Value = result.City;
                stateEntry.Value = result.State;
                zipCodeEntry.Value = result.ZipCode;
            }
        }

        public TaskCompletionSource<object> CloseCompletionSource { get; set; }
        
        public override void ViewDestroy(bool viewFinishing = true)
        {
            // When the view is finishing and a close result is still pending, the waiting task is
            // cancelled so it does not wait forever. `TrySetCanceled` does not throw if the task
            // has already finished.
            if (viewFinishing && CloseCompletionSource != null && !CloseCompletionSource.Task.IsCompleted && !CloseCompletionSource.Task.IsFaulted)
            {
                CloseCompletionSource?.TrySetCanceled();
            }

            base.ViewDestroy(viewFinishing);
        }
    }
}
