/*
 * Collects a customer's first name, last name, email and phone number in a list-style dialog and
 * returns them as a Customer when the dialog closes. Prepare stores the incoming Customer and
 * builds a header cell, four entry cells prefilled from it and an update-button cell, then
 * publishes them through ListItems in that order. ViewAppearing creates the close and save
 * commands, so they are null until the view first appears. Both save paths copy the entry texts
 * into a new Customer and carry the FavStore, payment and uDID fields over from the stored
 * parameter. The generic subclass adds a close completion source, which is cancelled if the view
 * is torn down while it is still pending.
 */
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Routing.Parameters;
using Ralmevik.Core.Services;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MvvmCross.Logging;
using Ralmevik.Core.Routing.Presentation;
using DotNetABHApi.Extensions;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Helpers;
using System.Collections.ObjectModel;
using Ralmevik.Core.Interfaces;

namespace Ralmevik.Core.ViewModels.Checkout
{
    /// <summary>
    /// Takes and returns a Customer; the returned one mixes the edited entry texts with fields the
    /// dialog never shows.
    /// </summary>
    public class CustomerInfoDialogViewModel : BaseListViewModel<Customer, Customer>
	{
		/// <summary>
		/// The Customer given to Prepare; the save commands read its FavStore, IsPaymentSelected,
		/// paymentMethods and uDID when they build the result.
		/// </summary>
		Customer _parameter;
       string _anchorButtonTitle;
        int _EntryListItems;
        MvxAsyncCommand _saveButtonCommand;
        IMvxAsyncCommand _CloseCommand;
        EntryCheckoutCellViewModel _firstNameEntry;
        EntryCheckoutCellViewModel _lastNameEntry;
        EntryCheckoutCellViewModel _emailEntry;
        EntryCheckoutCellViewModel _phoneNumberEntry;
        UpdateDismissCellViewModel _buttonEntry;
        TitleHeaderWithCrossViewModel _titleView;
        /// <summary>
        /// Spacing applied to every cell; Prepare sets it to 0 before building them.
        /// </summary>
        int Margin;
        public string AnchorButtonTitle { get => _anchorButtonTitle; set => SetProperty(ref _anchorButtonTitle, value); }
        public int EntryListItems { get => _EntryListItems; set => SetProperty(ref _EntryListItems, value); }
        public MvxAsyncCommand SaveButtonCommand => _saveButtonCommand;
        public IMvxAsyncCommand CloseCommand => _CloseCommand;
        /// <summary>The form is there once Prepare has listed its cells.</summary>
        public bool IsLoaded => ListItems != null;
        public CustomerInfoDialogViewModel(IAggregatedServices services) : base(services) { }

        public override void ViewAppearing() 
        {
            base.ViewAppearing();
            // Closes the dialog with no Customer result.
            _CloseCommand = new MvxAsyncCommand(async () => {
                await NavigationService.Close(this);         
            });
             _saveButtonCommand = new MvxAsyncCommand(async () =>{
               // The chained assignment first overwrites the phone entry's InputText with its
               // MaskedText, then uses that same value as PhoneNumber, so the number returned is
               // the masked form.
               await NavigationService.Close(this, new Customer { FirstName = _firstNameEntry.InputText, LastName = _lastNameEntry.InputText
                            , PhoneNumber = _phoneNumberEntry.InputText = _phoneNumberEntry.MaskedText, Email=_emailEntry.InputText,FavStore=_parameter.FavStore
                            ,IsPaymentSelected=_parameter.IsPaymentSelected,paymentMethods=_parameter.paymentMethods,uDID=_parameter.uDID});
               this.CloseCommand.Execute();
            });
        }
        public override void Prepare(Customer parameter)
        {
            this._parameter = parameter;
            Margin = 0;

            // The offline header is chosen only when no Customer was passed and the device has no
            // connection; a null parameter while online, or any non-null parameter, gets the
            // normal customer-info title.
            if (parameter == null && !ConnectivityHelper.IsConnected)
            {
                _titleView = new TitleHeaderWithCrossViewModel
                {
                    TitleLabel = Strings.OfflineBannerHeader,
                    CrossButtonCommand = new MvxAsyncCommand(async () =>
                    {
                        await NavigationService.Close(this);
                    }),
                    Margin = Margin
                };
            }
            else
            {
                _titleView = new TitleHeaderWithCrossViewModel
                {
                    TitleLabel = Strings.CustomerInfoDialogTitleLabelText,
                    CrossButtonCommand = new MvxAsyncCommand(async () =>
                    {
                        await NavigationService.Close(this);
                    }),
                    Margin = Margin
                };
            }
            // The null-conditional reads leave each entry empty when no Customer was passed.
            _firstNameEntry = new EntryCheckoutCellViewModel
            {
                TopTitleLabel = Strings.CustomerInfoFirstNameLabelText,
                Placeholder = Strings.CheckoutAddressDetailFirstName,
                InputText = _parameter?.FirstName,
                Margin = Margin
            };
             _lastNameEntry = new EntryCheckoutCellViewModel
            {
                TopTitleLabel = Strings.CustomerInfoLastNameLabelText,
                Placeholder = Strings.CheckoutAddressDetailLastName,
                InputText = _parameter?.LastName,
                Margin = Margin
            };
             _emailEntry = new EntryCheckoutCellViewModel
            {
                TopTitleLabel = Strings.CustomerInfoEmailLabelText,
                Placeholder = Strings.CheckoutAddressDetailEmail,
                InputText=_parameter?.Email,
                Margin = Margin
            };
             _phoneNumberEntry = new EntryCheckoutCellViewModel
            {
                TopTitleLabel = Strings.CustomerInfoPhoneNumberLabelText,
                Placeholder = Strings.CheckoutAddressDetailPhoneNumber,
                KeyBoardType = ETKeyBoardType.Phone,
                InputText=_parameter?.PhoneNumber,
                Margin = Margin
            };
             _buttonEntry = new UpdateDismissCellViewModel
            {
                 
                TakeSpaceOnHidden = true,
                UpdateButtonCommand = new MvxAsyncCommand(async () => {
                    // Builds the same result as SaveButtonCommand: the entry texts plus the
                    // carried-over fields of the stored parameter, with the phone entry's
                    // InputText first replaced by its masked text.
                    await NavigationService.Close(this, new Customer { FirstName = _firstNameEntry.InputText, LastName = _lastNameEntry.InputText
                            , PhoneNumber = _phoneNumberEntry.InputText =_phoneNumberEntry.MaskedText, Email=_emailEntry.InputText,FavStore=_parameter.FavStore
                            ,IsPaymentSelected=_parameter.IsPaymentSelected,paymentMethods=_parameter.paymentMethods,uDID=_parameter.uDID});
                    CloseCommand.Execute();
                }),
                Margin = Margin
            };
            
            // This order is the on-screen order: header, first name, last name, email, phone, then
            // the update button.
            ListItems = new ObservableCollection<BaseCellViewModel>(new BaseCellViewModel[]
            {
                _titleView,
                _firstNameEntry,
                _lastNameEntry,
                _emailEntry,
                _phoneNumberEntry,
                _buttonEntry,
            });
        }
    }
    /// <summary>
    /// Generic variant whose subclasses supply Prepare(TParameter) and keep their close source in
    /// CloseCompletionSource.
    /// </summary>
    public abstract class CustomerInfoDialogViewModel<TParameter, TResult> : CustomerInfoDialogViewModel, IMvxViewModel<TParameter, TResult>
    {
        TaskCompletionSource<object> _completionSource;
        public TaskCompletionSource<object> CloseCompletionSource { get => _completionSource; set => _completionSource = value; }
        public abstract void Prepare(TParameter parameter);

        protected CustomerInfoDialogViewModel(IAggregatedServices services) : base(services) { }

        public override void ViewDestroy(bool viewFinishing = true)
		{
			// Only a source that is still pending is cancelled, so a result already set, a fault
			// or an earlier cancel is left as it is, and an awaiting caller is released when the
			// view goes away.
			if (_completionSource != null &&
				_completionSource.Task.Status != TaskStatus.RanToCompletion &&
				_completionSource.Task.Status != TaskStatus.Faulted &&
				_completionSource.Task.Status != TaskStatus.Canceled)
			{
				_completionSource.TrySetCanceled();
			}

			// The base teardown runs last, after the pending source has been settled.
			base.ViewDestroy(viewFinishing);
		}
    }
}
