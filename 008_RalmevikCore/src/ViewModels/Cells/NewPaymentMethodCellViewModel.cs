/*
 * Builds the form for entering or editing a credit card. It holds entry cells for number, expiry
 * and security code, a billing-address checkbox, an optional save-card option and a summary of a
 * card being edited, all ordered by each cell's Index into ListItems. Constructor flags choose the
 * mode: edit mode shows a dismiss button, while new-card mode shows an update button and drops the
 * summary. For a logged-in user with services, stored payment methods load in the background and
 * are reported through the card-detail callback. Pressing update validates the entries and, if
 * they pass, sends one new card through the same callback.
 */
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Models;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using Ralmevik.DTO.Salesforce;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Services;

namespace Ralmevik.Core.ViewModels.Cells;

public partial class NewPaymentMethodCellViewModel : BaseCellViewModel
{
    private readonly IAggregatedServices _aggregatedServices;
    private readonly Func<bool, Task> _selectCallback;
    IMvxAsyncCommand _selectCommand;
    public RoundedBottomCheckboxCellViewModel _checkboxBillingAddress;
    public EntryCardCellViewModel _cardNumberEntry;
    public EntryDatePickerCellViewModel _expirationDateEntry;
    public EntrySecureCodeCellViewModel _securityCode;
    public UpdateDismissCellViewModel _buttonEntry;
    public bool showCheckboxSelected;
    private int Margin = 0;

    protected IMvxNavigationService NavigationService { get;}

    public IMvxAsyncCommand SelectCommand => _selectCommand ?? (_selectCommand = new MvxAsyncCommand(OnSelected));

    ObservableCollection<BaseCellViewModel> _listItems { get; set; }
    public ObservableCollection<BaseCellViewModel> ListItems
    {
        get => _listItems;
        set { _listItems = value; RaisePropertyChanged(() => ListItems); }
    }

    public int ErrorIndex
    {
        get => _errorIndex;
        set { _errorIndex = value; RaisePropertyChanged(() => ErrorIndex); }
    }

    bool saveChkBoxValue = false;
    int _errorIndex = 0;
    bool _isUserLoggedIn = false;

    private Func<SelectedCustomerPaymentInstruments, string, bool, Task> creditCardDetailAddCallback;
    private Func<Task> _dissmissEditUI;


    public NewPaymentMethodCellViewModel(IAggregatedServices services, bool isUserLogged,
        Func<SelectedCustomerPaymentInstruments, string, bool, Task> cardDetail,
        bool isCardEdit = false, bool isNewCard = false,
        CreditCardExpandableCellViewModel selectedCard = null, Func<Task> dismissEdit = null,
        bool loggedUserWithNoCard = false, bool hasMembershipProduct = false)
    {
        this._aggregatedServices = services;
        creditCardDetailAddCallback = cardDetail;
        _cardNumberEntry = new EntryCardCellViewModel(EditChanged)
        {
            KeyboardAction = KeyboardAction.Next
        };
        _expirationDateEntry = new EntryDatePickerCellViewModel(savedCard: selectedCard?.CardModel);
        _securityCode = new EntrySecureCodeCellViewModel(EditChanged) { KeyboardAction = KeyboardAction.Done };
        _checkboxBillingAddress = new RoundedBottomCheckboxCellViewModel(AppResource.BillingAddress, null);
        // The billing-address checkbox starts ticked only in edit mode.
        _checkboxBillingAddress.Selected = isCardEdit;
        _isUserLoggedIn = false;
        // GetCutomerProfileData is async void, so the constructor does not wait for it; its
        // callbacks arrive once the service call completes, after construction has moved on.
        if (services != null && isUserLogged)
        {
            GetCutomerProfileData();
            _isUserLoggedIn = true;
        }


        // Built from the entry cells' values at this moment; this class does not refresh it when
        // the user types.
        var expandableItem = new CreditCardExpandableCellViewModel(_cardNumberEntry.Value,
            _expirationDateEntry.SelectedDate.ToShortDateString(), _checkboxBillingAddress.Selected);

        expandableItem.CardModel = selectedCard?.CardModel;

        if (expandableItem.CardModel != null)
        {
            expandableItem.CardType = expandableItem.CardModel.cardType;
            expandableItem.LastDigits = expandableItem.CardModel.maskedCardNumber.ToLast4DigitsString();
            // Remembered so OnSelected can reuse the edited card's save flag when the update
            // button is hidden.
            saveChkBoxValue = expandableItem.CardModel.saveAccount;
        }

        var list = new List<BaseCellViewModel>
        {
            expandableItem,
            _cardNumberEntry,
            _expirationDateEntry,
            _securityCode
        };

        // When edit is set we do not need to see option to save
        if (!isCardEdit)
        {
            // The save-card option appears for a logged-in user without a card, for a new card, or
            // with a membership product. It starts checked with rewards hidden in the first and
            // last of these cases.
            if (loggedUserWithNoCard || isNewCard || hasMembershipProduct)
            {
                list.Add(new SaveCardOptionCellViewModel() { SaveInpocketChecked = loggedUserWithNoCard || hasMembershipProduct, HideRewards = loggedUserWithNoCard || hasMembershipProduct });
            }
            else
            {
                isNewCard = false;
            }
        }

        list.Add(_checkboxBillingAddress);
        // Invoked once during construction whenever supplied, regardless of the mode flags below.
        dismissEdit?.Invoke();
        // Both buttons start hidden; edit mode reveals dismiss and new-card mode reveals update,
        // and both can apply together.
        _buttonEntry = new UpdateDismissCellViewModel(AppResource.UpdateCreditCard, AppResource.DismissCreditCardUpdate, async () => await OnSelected())
        {
            ButtonVisibility = false,
            DissmissButtonVisibility = false
        };
        if (isCardEdit)
        {
            // Only if is Edit mode, update And Cancel must apear
            _buttonEntry.DissmissButtonVisibility = true;
            _dissmissEditUI = dismissEdit;
            Margin = 10;
        }
        if (isNewCard)
        {
            _buttonEntry.ButtonVisibility = true;
            Margin = 0;
            // New-card mode discards the list built above, leaving out the summary cell, and
            // appends a fresh save option after sorting so it stays last whatever its Index.
            ListItems = new ObservableCollection<BaseCellViewModel>(new List<BaseCellViewModel>
                    {
                        _cardNumberEntry,
                        _expirationDateEntry,
                        _securityCode,
                        _checkboxBillingAddress
                    }.OrderBy(x => x.Index));

            ListItems.Add(new SaveCardOptionCellViewModel() { SaveInpocketChecked = loggedUserWithNoCard || hasMembershipProduct, HideRewards = loggedUserWithNoCard || hasMembershipProduct });
        }
        else
        {
            // OrderBy is stable, so cells with equal Index keep the order they were added in.
            ListItems = new ObservableCollection<BaseCellViewModel>(list.OrderBy(x => x.Index));
        }
    }

    private async void GetCutomerProfileData()
    {
        var customerProfile = await _aggregatedServices.CustomerService.GetPaymentCustomer();
        
        // A null profile or an empty payments array means no callbacks at all.
        if(customerProfile?.payments?.Length>0)
        {
            var exsitingCardDetails = new SelectedCustomerPaymentInstruments();
            PaymentCardModel masterCard = customerProfile.payments.Where(x => x.primary == true).FirstOrDefault();
            // Example: payments A (primary), B and C give MasterInstrumentId = A's Id and a list
            // of copies of B and C; the primary card itself is not listed.
            foreach (PaymentCardModel cards in  customerProfile.payments)
            {
                if (cards.primary == false)
                {
                    // Without a primary card the master instrument Id stays null.
                    exsitingCardDetails.MasterInstrumentId = masterCard?.Id;

                    exsitingCardDetails.PaymentInstrumentList.Add(new PaymentCardModel()
                    {
                        expirationDate = cards.expirationDate,
                        maskedCardNumber =cards.maskedCardNumber,
                        primary = cards.primary,
                        saveAccount = cards.saveAccount,
                        Id = cards.Id,
                        cardType = cards.cardType
                    }); ;
                }
            }
            // Stored cards are reported under Payment__c, then null for AmazonPay and PayPay, all
            // with true as the flag; the returned tasks are not awaited.
            this.creditCardDetailAddCallback?.Invoke(exsitingCardDetails, AppResource.Payment__c, true);
            this.creditCardDetailAddCallback?.Invoke(null, AppResource.AmazonPay, true);
            this.creditCardDetailAddCallback?.Invoke(null, AppResource.PayPay, true);

        }
        NavigationService?.Close(this);
    }

    private async Task OnSelected()
    {
        HideUIErrorIfExist();

        NewPaymentCell newPaymentCell = new NewPaymentCell()
        {
            CardExpDate = _expirationDateEntry.SelectedDate.ToShortDateString(),
            CardNumber = _cardNumberEntry.Value,
            SecureCode = _securityCode.Value,
            IsBillingAddressChecked = _checkboxBillingAddress.Selected
        };
        // On failure, Item2 becomes the error index, the error is raised on this cell and the
        // callback is skipped.
        var result = newPaymentCell.CheckIsNewCardNumberValid();
        if (result.Item1 == false)
        {
            _errorIndex = result.Item2;
            OnHaveUIError(this);
            return;
        }
        // Sends one new primary card with the expiry as MM-yyyy (March 2027 gives "03-2027") and
        // false as the flag, where loaded cards use true. saveAccount follows the checkbox when
        // the update button is visible, otherwise saveChkBoxValue.
        await this.creditCardDetailAddCallback(new SelectedCustomerPaymentInstruments()
        {
            IsAmazonPay = false,
            PaymentInstrumentList = new List<PaymentCardModel>()
                {
                    new PaymentCardModel()
                    {
                        cardType = string.Empty,
                        expirationDate = _expirationDateEntry.SelectedDate.ToString("MM-yyyy"),
                        maskedCardNumber = _cardNumberEntry.Value,
                        primary = true,
                        saveAccount = _buttonEntry.ButtonVisibility ? _checkboxBillingAddress.Selected : saveChkBoxValue ,
                        Id = null
                    }
                },
            SecurityCode = _securityCode.Value,
            IsSameShippingBillingAddress = _checkboxBillingAddress.Selected
        }, AppResource.Payment__c, false);

        FindCardType(_cardNumberEntry.Value);
    }

    /// <summary>
    /// Maps the leading digits: "4..." gives Visa, "5..." Master Card, "34..." or "37..." American
    /// Express, anything else Unknown, and a blank number an empty string.
    /// </summary>
    string FindCardType(string cardNumber)
    {
        if (string.IsNullOrWhiteSpace(cardNumber))
        {
            return string.Empty;
        }

        var type = "Unknown";

        if (cardNumber.StartsWith("4"))
        {
            type = "Visa";
        }
        else if (cardNumber.StartsWith("5"))
        {
            type = "Master Card";
        }
        else if (cardNumber.StartsWith("34") || cardNumber.StartsWith("37"))
        {
            type = "American Express";
        }

        return type;
    }
}
