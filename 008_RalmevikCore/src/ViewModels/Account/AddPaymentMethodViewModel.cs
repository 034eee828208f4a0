/*
 * Collects a credit card's number, expiry date and holder name in a list of cells and closes with
 * the resulting payment instrument. Initialize builds the cells, and the anchor button runs
 * DoSave. If the required fields are valid, DoSave either builds the instrument locally for a
 * guest or, for a logged-in user, creates it through CustomerService and closes with the server's
 * copy. A failed or empty server response shows an alert and clears the entries. Scanning first
 * checks camera permission and then raises CardScan. OnCardNumberScanned writes the scanned values
 * back into the cells.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using Ralmevik.Core.Routing.Presentation;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Permissions = Xamarin.Essentials.Permissions;
using Strings = Ralmevik.Core.Tools.Strings;

namespace Ralmevik.Core.ViewModels.Account
{
    public class AddPaymentMethodViewModel
        : BaseListViewModel, IMvxViewModelResult<SelectedCustomerPaymentInstruments>
    {
        #region Fields
        private string _anchorButtonTitle;
        public IMvxAsyncCommand _anchorButtonCommand;
        private EntryCellViewModel _nameOnCardEntry;
        private EntryCardCellViewModel _cardNumberEntry;
        private TextHeaderCellViewModel _titleTextCell;
        private EntryDatePickerCellViewModel _expirationDateEntry;
        /// <summary>
        /// Expression-bodied, so each read builds a new command; it is read only once, in
        /// Initialize, where it is handed to the card number cell.
        /// </summary>
        private IMvxAsyncCommand _scanCommand => new MvxAsyncCommand(HandleScanRequest);

        /// <summary>
        /// Raised only after camera permission is granted; whatever binds to CardScan receives the
        /// scan request.
        /// </summary>
        private readonly MvxInteraction<CardScanArgs> _cardScan = new MvxInteraction<CardScanArgs>();

        #endregion

        public string AnchorButtonTitle
        {
            get => _anchorButtonTitle;
            set => SetProperty(ref _anchorButtonTitle, value);
        }

        /// <summary>
        /// Created on first read and cached, so every binding shares one command.
        /// </summary>
        public IMvxAsyncCommand AnchorButtonCommand { get => _anchorButtonCommand ?? (_anchorButtonCommand = new MvxAsyncCommand(DoSave)); }

        public IMvxInteraction<CardScanArgs> CardScan => _cardScan;

        #region Constructors
        public AddPaymentMethodViewModel(IAggregatedServices aggregatesServices) : base(aggregatesServices)
        {
            ViewTitle = Strings.AddNewPaymentMethod;
            AnchorButtonTitle = Strings.Save;
        }

        /// <summary>
        /// The cells are built here rather than in the constructor, so DoSave, ResetEntryValues and
        /// OnCardNumberScanned all depend on Initialize having run first.
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();

            _titleTextCell = new TextHeaderCellViewModel(Strings.CardInformation, 17, System.Drawing.Color.Black, TextAlignment.LeftAndCenterVertical, TextStyleEnum.Semibold);
            // The pattern rejects an empty or whitespace-only value, so any chosen date passes.
            _expirationDateEntry = new EntryDatePickerCellViewModel(Strings.Expiration.ToUpper(), Strings.Expiration, "^(?!\\s*$).+", $"{Strings.Expiration} {Strings.is_required}", true);
            // The pattern allows letters, hyphen, dot, apostrophe and space; on its own it also
            // accepts an empty string.
            _nameOnCardEntry = EntryCellViewModel.RequiredCell(Strings.NameOnCard, Strings.NameOnCard, "^[a-zA-Z-.' ]*$", Strings.InvalidName);
            // The pattern has no start anchor, so it checks that the value ends in 13 to 16
            // digits; MaxLength 16 caps the total length.
            _cardNumberEntry = new EntryCardCellViewModel(Strings.CardNumber.ToUpper(), Strings.CardNumber, "[0-9]{13,16}$", _scanCommand,
                Strings.CreditCardNumberNotValid, true)
            {
                MaxLength = 16,
                InputType = TextInputType.Numeric
            };

            // The collection order is the display order: header, card number, expiry, then name.
            ListItems = new ObservableCollection<BaseCellViewModel>() { _titleTextCell, _cardNumberEntry, _expirationDateEntry, _nameOnCardEntry };
        }
        #endregion

        #region Private Methods
        private async Task HandleScanRequest()
        {
            var permissionStatus = await Permissions.RequestAsync<Permissions.Camera>();

            if (permissionStatus != PermissionStatus.Granted)
            {
                // On denial the user may open the app's settings page; either way the method
                // returns without raising a scan.
                if (await UserDialogs.ConfirmAsync(Strings.CameraSettings, Strings.Oops_Client, Strings.Turn_on, Strings.Cancel))
                {
                    AppInfo.ShowSettingsUI();
                }

                return;
            }

            _cardScan.Raise(new CardScanArgs());
        }


        private Task DoSave()
        {
            if (GetAllRequiredEntryFieldsAreValid())
            {
                // Guest path: no API call is made, and the card exists only inside the instrument
                // handed back to the caller.
                if (!SessionProvider.IsUserLoggedIn)
                {
                    var instrument = new CustomerPaymentInstrument()
                    {
                        PaymentMethodId = PaymentMethodIdEnum.CreditCard,
                        PaymentCard = new PaymentCard
                        {
                            Number = _cardNumberEntry.Value,
                            CardType = _cardNumberEntry.CardType,
                            ExpirationMonth = _expirationDateEntry.SelectedDate.Month,
                            ExpirationYear = _expirationDateEntry.SelectedDate.Year,
                            Holder = _nameOnCardEntry.Value
                        }
                    };

                    return CloseViewModel(new SelectedCustomerPaymentInstruments { PaymentInstrument = instrument });
                }

                // Any error from the request goes to OnApiError, which shows the same alert and
                // clears the entries as an empty result does.
                return GetFromApi(async () =>
                {
                    var request = new CustomerPaymentInstrumentRequest()
                    {
                        PaymentMethodId = PaymentMethodIdEnum.CreditCard,
                        PaymentCard = new CustomerPaymentCardRequest
                        {
                            Number = _cardNumberEntry.Value,
                            CardType = _cardNumberEntry.CardType,
                            ExpirationMonth = _expirationDateEntry.SelectedDate.Month,
                            ExpirationYear = _expirationDateEntry.SelectedDate.Year,
                            Holder = _nameOnCardEntry.Value
                        }
                    };
                    
                    var result = await CustomerService.CreatePaymentCardAsync(request);

                    // An empty PaymentInstrumentId counts as failure, so the view stays open with
                    // cleared fields instead of closing.
                    if (!string.IsNullOrEmpty(result.PaymentInstrumentId))
                    {
                        await CloseViewModel(new SelectedCustomerPaymentInstruments { PaymentInstrument = result });
                    }
                    else
                    {
                        await ResetEntryValues();
                    }
                }, onApiError: OnApiError);
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Returns false, which GetFromApi reads as "no retry", once the error has been shown, so
        /// the cleared card is not sent again.
        /// </summary>
        private async Task<bool> OnApiError(SALException arg)
        {
            await ResetEntryValues();
            return false;
        }

        #endregion

        #region - IMvxViewModelResult
        /// <summary>
        /// Closes with the given result, so the caller receives the instrument from this call.
        /// </summary>
        public virtual Task CloseViewModel(SelectedCustomerPaymentInstruments result)
        {
            return NavigationService.Close(this, result);
        }

        /// <summary>
        /// Awaits the alert before clearing, so the fields empty only after the user dismisses it.
        /// </summary>
        public async Task ResetEntryValues()
        {
            await UserDialogs.AlertAsync(Strings.Something_Went_Wrong);
            _cardNumberEntry.ResetValue();
            _expirationDateEntry.ResetValue();
            _nameOnCardEntry.ResetValue();
        }
        /// <summary>
        /// The card number is always overwritten. The holder name is set only when non-blank, and
        /// the expiry only when both month and year are positive; month 7 and year 2027 become 1
        /// July 2027, and DoSave then sends month 7 and year 2027.
        /// </summary>
        public void OnCardNumberScanned(string card, string cardHolderName, int month, int year)
        {
            _cardNumberEntry.Value = card;

            if (!string.IsNullOrWhiteSpace(cardHolderName))
            {
                _nameOnCardEntry.Value = cardHolderName;
            }
            if (month > 0 && year > 0)
            {
                _expirationDateEntry.SelectedDate = new DateTime(year, month, 1);
            }
        }
        #endregion

        #region IMvxViewModel
        public override void ViewDestroy(bool viewFinishing = true)
        {
            // A caller still awaiting a result sees cancellation when the view finishes without a
            // save; completed or faulted tasks are left alone.
            if (viewFinishing && CloseCompletionSource != null && !CloseCompletionSource.Task.IsCompleted && !CloseCompletionSource.Task.IsFaulted)
                CloseCompletionSource?.TrySetCanceled(); ;

            base.ViewDestroy(viewFinishing);
        }
        #endregion

        #region - IMvxViewModelResult
        public TaskCompletionSource<object> CloseCompletionSource { get; set; }
        #endregion
    }
}
