/*
 * Edits a shipping address in a list dialog and returns it as a CheckoutAddressDetailParameter.
 * Prepare stores the incoming address and builds, in display order, a header, a tappable "Apt #"
 * label, entry cells for the address, apartment, city, state and zip, and a save button. The
 * apartment entry starts hidden and is revealed when the label is tapped, through _aptCommand,
 * which ViewAppearing creates along with the close and save commands. Saving copies the entry
 * texts back into the stored parameter and closes with it, after a confirmation popup when StoreId
 * is set. The generic subclass adds a close completion source, which is cancelled when the view is
 * torn down while it is still pending.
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
using DotNetABHApi.Extensions;
using System.Collections.ObjectModel;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Routing.Presentation;

namespace Ralmevik.Core.ViewModels.Checkout
{
    /// <summary>
    /// Takes and returns the same parameter type; the button's save path returns the stored
    /// parameter with its address fields overwritten.
    /// </summary>
    public class ShippingInfoAddUpdateDialogViewModel : BaseListViewModel<CheckoutAddressDetailParameter, CheckoutAddressDetailParameter>
	{
		/// <summary>
		/// The address passed to Prepare; its name, store and id fields pass through to the result
		/// unchanged.
		/// </summary>
		CheckoutAddressDetailParameter _parameter;
       string _anchorButtonTitle;
        MvxAsyncCommand _saveButtonCommand;
        IMvxAsyncCommand _UpdateAddressCommand;
        IMvxAsyncCommand _CloseCommand,
            _aptCommand;
        EntryCheckoutCellViewModel _addressEntry;
        TextWithUnderlineCellViewModel _aptLabelEntry;
        EntryCheckoutCellViewModel _aptEntry;
        EntryCheckoutCellViewModel _cityEntry;
        EntryCheckoutCellViewModel _stateEntry;
        EntryCheckoutCellViewModel _zipEntry;
        readonly CustomHorizontalSeparatorViewModel emptyCell;
        readonly EmptyCellViewModel blankCell;
        CenterButtonCellViewModel _buttonEntry;
        TitleHeaderWithCrossViewModel _titleView;
        int Margin;
        public string AnchorButtonTitle { get => _anchorButtonTitle; set => SetProperty(ref _anchorButtonTitle, value); }
        public MvxAsyncCommand SaveButtonCommand => _saveButtonCommand;
        public IMvxAsyncCommand UpdateAddressCommand => _UpdateAddressCommand;
        public IMvxAsyncCommand CloseCommand => _CloseCommand;
        public IMvxAsyncCommand AptCommand => _aptCommand;
        bool _AddressListItems;

        public bool AddressListItems { get => _AddressListItems; set => SetProperty(ref _AddressListItems, value); }
        private Strings Strings { get; } = new Strings();

        public ShippingInfoAddUpdateDialogViewModel(IAggregatedServices services) : base(services) { }
        public override void ViewAppearing() 
        {
            base.ViewAppearing();
            // These commands are created when the view appears, not in Prepare, so the apt cell's
            // TapCommand set in Prepare looks up _aptCommand when tapped.
            _CloseCommand = new MvxAsyncCommand(async () => {
                await NavigationService.Close(this);         
            });
             _saveButtonCommand = new MvxAsyncCommand(async () =>{
               // Builds a fresh parameter instead of editing _parameter. The address fields come
               // from the entries, the name, store ids and Id come from the stored parameter, and
               // Distance, AddressType and DeliveryType are fixed to 0, 1 and Shipping.
               await NavigationService.Close(this, new CheckoutAddressDetailParameter { FirstName = _parameter.FirstName, LastName = _parameter.LastName, AddressLine1 = _addressEntry.InputText
                            , City = _cityEntry.InputText, StateOrProvince = _stateEntry.InputText, ZipCode = _zipEntry.InputText, AptNumber=_aptEntry.InputText,StoreId=_parameter.StoreId, UserStoreId =_parameter.UserStoreId, Id=_parameter.Id,Distance=0,AddressType=1,DeliveryType= FfmTypeEnum.Shipping});
             });
            _aptCommand = new MvxAsyncCommand(async () =>
            {
                // Hides the label and shows the apartment entry in its place.
                _aptLabelEntry.IsVisible = false;
                _aptEntry.IsVisible = true;
            });
        }
        public override void Prepare(CheckoutAddressDetailParameter parameter)
        {
            this._parameter = parameter;
            Margin = 0;
            _titleView = new TitleHeaderWithCrossViewModel
			{
				TitleLabel = Strings.ShippingAddress,
				CrossButtonCommand = new MvxAsyncCommand(async () =>
				{  await NavigationService.Close(this);}),
                Margin = Margin
			};
            // Formatting with ?? "" turns a null AddressLine1 into an empty string, so the entry
            // never starts null; the city, state and zip entries below do the same.
            _addressEntry = new EntryCheckoutCellViewModel
            {
                TopTitleLabel = Strings.AddressLine1,
                Placeholder = Strings.CheckoutAddressDetailAddress1,
                InputText = string.Format("{0}", _parameter.AddressLine1??""),
                Margin = Margin
            };
            _aptLabelEntry = new TextWithUnderlineCellViewModel
            {
                 LabelText= "Apt #",
                TapCommand = new MvxAsyncCommand(() => _aptCommand?.ExecuteAsync() ?? Task.CompletedTask),
                HorizontalPadding = Margin
                
            };
            // Unlike the other entries, InputText takes AptNumber as it is, so it can start null.
            // The cell stays hidden until the label is tapped, even when a number is prefilled.
            _aptEntry = new EntryCheckoutCellViewModel
            {
                TopTitleLabel = Strings.ApartmentNumber,
                KeyBoardType = ETKeyBoardType.Number,
                MaxChar=5,
                Placeholder = Strings.CheckoutAddressDetailAddress2,
                InputText = _parameter.AptNumber,
                IsVisible = false,
                Margin = Margin
            }; 
            _cityEntry = new EntryCheckoutCellViewModel
            {
                TopTitleLabel = Strings.City,
                Placeholder = Strings.CheckoutAddressDetailCity,
                InputText = String.Format("{0}", _parameter.City??""),
                Margin = Margin
            };  
            _stateEntry = new EntryCheckoutCellViewModel
            {
                TopTitleLabel = Strings.StateOrProvince,
                Placeholder = Strings.CheckoutAddressDetailState,
                InputText =String.Format("{0}", _parameter.StateOrProvince ?? ""),
                Margin = Margin
            };  
            // Limited to 5 characters on the numeric keyboard, like the apartment entry.
            _zipEntry = new EntryCheckoutCellViewModel
            {
                TopTitleLabel = Strings.ZipCode,
                MaxChar=5,
                Placeholder = Strings.CheckoutAddressDetailpostal,
                KeyBoardType = ETKeyBoardType.Number,
               InputText = String.Format("{0}", _parameter.ZipCode??""),
                Margin = Margin
            };

            _buttonEntry = new CenterButtonCellViewModel
            {
                LayoutMargin=8,
                OverlayReward = false,
                IsBtnEnabled = false,
                ButtonText = Strings.SaveAndContinue,
                ButtonStyle = ButtonStyle.Primary,
                ButtonCommand = new MvxAsyncCommand(async () => {

                    // When StoreId has at least one character, a popup asks for confirmation
                    // first: yes saves, and no closes with no result. A null or empty StoreId
                    // saves at once.
                    if (_parameter.StoreId !=null && _parameter.StoreId.Length > 0)
                    {
                        await NavigationService.GoToCheckoutListPopUp(this.Strings.StoreChange, this.Strings.StoreChangeDesc, this.Strings.StoreChangeYes, this.Strings.StoreChangeNo, ButtonStyle.Primary, async () =>
                        {
                            // Copies the entries back into the stored parameter before closing
                            // with it; these are the same five fields the direct path below
                            // copies.
                            _parameter.AddressLine1 = _addressEntry.InputText;
                            _parameter.City = _cityEntry.InputText ;
                            _parameter.StateOrProvince = _stateEntry.InputText ;
                            _parameter.ZipCode = _zipEntry.InputText;
                            _parameter.AptNumber = _aptEntry.InputText;
                            await NavigationService.Close(this, _parameter);
                        },async () =>
                        {
                            // Runs the close command, so the dialog closes with no result and the
                            // edits are not copied.
                            CloseCommand.Execute();
                        });
                        // Returns so that the direct save below does not also run.
                        return;
                    }
                    _parameter.AddressLine1 = _addressEntry.InputText;
                    _parameter.City = _cityEntry.InputText;
                    _parameter.StateOrProvince = _stateEntry.InputText;
                    _parameter.ZipCode = _zipEntry.InputText;
                    _parameter.AptNumber = _aptEntry.InputText;
                    await NavigationService.Close(this, _parameter);
                }),
                Margin = Margin,

            };
            
            // Display order; _aptEntry sits right after the label that reveals it.
            ListItems = new ObservableCollection<BaseCellViewModel>(new BaseCellViewModel[]
            {
                _titleView,
                _addressEntry,
                _aptLabelEntry,
                _aptEntry,
                _cityEntry,
                _stateEntry,
                _zipEntry,
                _buttonEntry,
            });
        }
    }
    /// <summary>
    /// Generic variant whose subclasses supply Prepare(TParameter) and keep their close source in
    /// CloseCompletionSource.
    /// </summary>
    public abstract class ShippingInfoAddUpdateDialogViewModel<TParameter, TResult> : ShippingInfoAddUpdateDialogViewModel, IMvxViewModel<TParameter, TResult>
    {
        TaskCompletionSource<object> _completionSource;
        public TaskCompletionSource<object> CloseCompletionSource { get => _completionSource; set => _completionSource = value; }
        public abstract void Prepare(TParameter parameter);

        protected ShippingInfoAddUpdateDialogViewModel(IAggregatedServices services) : base(services) { }

        public override void ViewDestroy(bool viewFinishing = true)
		{
			// Cancels the source only while it is still pending, which releases a waiting caller
			// without overwriting a result already set.
			if (_completionSource != null &&
				_completionSource.Task.Status != TaskStatus.RanToCompletion &&
				_completionSource.Task.Status != TaskStatus.Faulted &&
				_completionSource.Task.Status != TaskStatus.Canceled)
			{
				_completionSource.TrySetCanceled();
			}

			base.ViewDestroy(viewFinishing);
		}
    }
}
