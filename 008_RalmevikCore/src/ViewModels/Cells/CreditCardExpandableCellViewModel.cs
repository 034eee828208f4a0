/*
 * Backs one saved card in the checkout payment list. From a CustomerPaymentInstrument it derives
 * the masked number, card image, title, expiry text and CVV length, and it builds a PaymentCard
 * from the instrument, Settings and the session customer. Its child rows live in ListItems, which
 * SetPropertyValues builds: a selection cell and a divider, then, when the instrument has a
 * security code, read-only number and expiry entries, an editable CVV entry and an update cell.
 * Selection lives in _isSelected and changes through SetSelected, SetSelectionImage and IsChecked,
 * and HandleExpand opens the rows only for a selected card that has not expired. Editing, deleting
 * and closing are handed to callbacks from the owner, while a CVV update is saved through Settings
 * and the customer service.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Microsoft.Maui.ApplicationModel;
using Acr.UserDialogs;
using Ralmevik.Core.Services;
using Humanizer;
using Ralmevik.Core.ViewModels.Dialog;
using Newtonsoft.Json;
using Ralmevik.Core.Tools.Helpers;

namespace Ralmevik.Core.ViewModels.Cells
{
    public partial class CreditCardExpandableCellViewModel : BaseCellViewModel, ICustomerPaymentInstrumentProvider
    {
        /// <summary>
        /// Supplies the analytics, session and customer services used by the constructor and the
        /// commands.
        /// </summary>
        readonly IAggregatedServices _aggregatedServices;
        private string _cardNumber;
        public string CardNumber
        {
            get => _cardNumber;
            set
            {
                _cardNumber = value;
                MutatePropertyChanged(() => CardNumber);
            }
        }

        private string _cardImage;
        public string CardImage
        {
            get => _cardImage;
            set
            {
                _cardImage = value;
                MutatePropertyChanged(() => CardImage);
            }
        }

        private string _cardType;
        public string CardType
        {
            get => _cardType;
            set
            {
                _cardType = value;
                MutatePropertyChanged(() => CardType);
            }
        }

        private string _expirationDate;
        public string ExpirationDate
        {
            get => _expirationDate;
            set
            {
                _expirationDate = value;
                MutatePropertyChanged(() => ExpirationDate);
            }
        }

        private string _securityCode;
        public string SecurityCode
        {
            get => _securityCode;
            set
            {
                _securityCode = value;
                MutatePropertyChanged(() => SecurityCode);
            }
        }


        private int _securityCodeMaxLenght;
        public int SecurityCodeMaxLenght
        {
            get => _securityCodeMaxLenght;
            set
            {
                _securityCodeMaxLenght = value;
                MutatePropertyChanged(() => SecurityCodeMaxLenght);
            }
        }

        private IMvxAsyncCommand _cvvInfoButtonCommand;
        /// <summary>
        /// Does nothing while the CVV view is showing; otherwise it opens the CVV info link from
        /// dtmMedia in the system browser.
        /// </summary>
        public IMvxAsyncCommand CVVInfoButtonCommand => _cvvInfoButtonCommand = _cvvInfoButtonCommand ?? new MvxAsyncCommand(async () =>
        {
            if (_showCVVViewVisibilty)
                return;

            await Browser.OpenAsync(dtmMedia.CVV_INFO);

        });

        private string _errorText;

        public string ErrorText
        {
            get => _errorText;
            set
            {
                _errorText = value;
                MutatePropertyChanged(() => ErrorText);
            }
        }

        private readonly IUserDialogs _userDialogs;

        private string _title;
        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                MutatePropertyChanged(() => Title);
            }
        }
        private string _orderTotal;
        public string OrderTotal
        {
            get => _orderTotal;
            set
            {
                _orderTotal = value;
                MutatePropertyChanged(() => OrderTotal);
                // The constructor sets OrderTotal before paymentCard is built, so that first value
                // is not copied here; later sets keep paymentCard.OrderTotal in step.
                if (paymentCard != null)
                {
                    paymentCard.OrderTotal = value;
                }
                
            }
        }
        private bool _isExpanded;
        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                _isExpanded = value;
                MutatePropertyChanged(() => IsExpanded);
            }
        }

        private string _chevronImage;
        public string ChevronImage
        {
            get => _chevronImage;
            set
            {
                _chevronImage = value;
                MutatePropertyChanged(() => ChevronImage);
            }
        }

        private ObservableCollection<BaseCellViewModel> _listItems;
        public ObservableCollection<BaseCellViewModel> ListItems
        {
            get => _listItems;
            set
            {
                _listItems = value;
                MutatePropertyChanged(() => ListItems);
            }
        }

        private int _itemCount;
        public int ItemCount
        {
            get => _itemCount;
            set
            {
                _itemCount = value;
                MutatePropertyChanged(() => ItemCount);
            }
        }


        /// <summary>
        /// Toggled by EditCardValues and set by the commands; while it is true, the CVV info button
        /// is ignored.
        /// </summary>
        private bool _showCVVViewVisibilty;
        public bool ShowCVVViewVisibilty
        {
            get => _showCVVViewVisibilty;
            set
            {
                _showCVVViewVisibilty = value;
                MutatePropertyChanged(() => ShowCVVViewVisibilty);
            }
        }

        private bool _showEditViewVisibilty;
        public bool ShowEditViewVisibilty
        {
            get => _showEditViewVisibilty;
            set
            {
                _showEditViewVisibilty = value;
                MutatePropertyChanged(() => ShowEditViewVisibilty);
            }
        }

        private bool _isSelectedPaymentMethodVisible;
        public bool IsSelectedPaymentMethodVisible
        {
            get => _isSelectedPaymentMethodVisible;
            set
            {
                _isSelectedPaymentMethodVisible = value;
                MutatePropertyChanged(() => IsSelectedPaymentMethodVisible);
            }

        }

        private bool _showExpiryDate;
        public bool ShowExpiryDate
        {
            get => _showExpiryDate;
            set
            {
                _showExpiryDate = value;
                MutatePropertyChanged(() => ShowExpiryDate);
            }
        }

        /// <summary>
        /// Set in the constructor: false for an expired card and true otherwise. HandleExpand
        /// requires it to be true.
        /// </summary>
        private bool _showExpiredDate;
        public bool ShowExpiredDate
        {
            get => _showExpiredDate;
            set
            {
                _showExpiredDate = value;
                MutatePropertyChanged(() => ShowExpiredDate);
            }
        }
        private bool _showCVVErrorMessage;
        public bool ShowCVVErrorMessage
        {
            get => _showCVVErrorMessage;
            set
            {
                _showCVVErrorMessage = value;
                MutatePropertyChanged(() => ShowCVVErrorMessage);
            }
        }
        private string _selectedApplePaymentImage;
        public string SelectedApplePaymentImage
        {
            get => _selectedApplePaymentImage;
            set
            {
                _selectedApplePaymentImage = value;
                MutatePropertyChanged(() => SelectedApplePaymentImage);
            }
        }

        private string _selectedAffirmPaymentImage;
        public string SelectedAffirmPaymentImage
        {
            get => _selectedAffirmPaymentImage;
            set
            {
                _selectedAffirmPaymentImage = value;
                MutatePropertyChanged(() => SelectedAffirmPaymentImage);
            }
        }

        private bool _showCreditCardViewVisibility;
        public bool ShowCreditCardViewVisibility
        {
            get => _showCreditCardViewVisibility;
            set
            {
                _showCreditCardViewVisibility = value;
                MutatePropertyChanged(() => ShowCreditCardViewVisibility);
            }
        }

        private bool _showApplePayViewVisibility;
        public bool ShowApplePayViewVisibility
        {
            get => _showApplePayViewVisibility;
            set
            {
                _showApplePayViewVisibility = value;
                MutatePropertyChanged(() => ShowApplePayViewVisibility);
            }
        }

        private bool _showAffirmViewVisibility;
        public bool ShowAffirmViewVisibility
        {
            get => _showAffirmViewVisibility;
            set
            {
                _showAffirmViewVisibility = value;
                MutatePropertyChanged(() => ShowAffirmViewVisibility);
            }
        }

        private bool _showAffirmMessageView;
        public bool ShowAffirmMessageView
        {
            get => _showAffirmMessageView;
            set
            {
                _showAffirmMessageView = value;
                MutatePropertyChanged(() => ShowAffirmMessageView);
            }
        }

        private bool _showAppleMessageView;
        public bool ShowAppleMessageView
        {
            get => _showAppleMessageView;
            set
            {
                _showAppleMessageView = value;
                MutatePropertyChanged(() => ShowAppleMessageView);
            }
        }


        private string _selectedPayPalPaymentImage;
        public string SelectedPayPalPaymentImage
        {
            get => _selectedPayPalPaymentImage;
            set
            {
                _selectedPayPalPaymentImage = value;
                MutatePropertyChanged(() => SelectedPayPalPaymentImage);
            }
        }

        private bool _showPayPalMessageView;
        public bool ShowPayPalMessageView
        {
            get => _showPayPalMessageView;
            set
            {
                _showPayPalMessageView = value;
                MutatePropertyChanged(() => ShowPayPalMessageView);
            }
        }

        private bool _showPayPalViewVisibility;
        public bool ShowPayPalViewVisibility
        {
            get => _showPayPalViewVisibility;
            set
            {
                _showPayPalViewVisibility = value;
                MutatePropertyChanged(() => ShowPayPalViewVisibility);
            }
        }

        private IMvxAsyncCommand _CloseCommand;
        /// <summary>
        /// Runs the showSecureInfo callback that was passed to the constructor.
        /// </summary>
        public IMvxAsyncCommand CloseCommand => _CloseCommand = _CloseCommand ?? new MvxAsyncCommand(async () =>
        {
            await _closeShowinfo();
        });


        private MvxAsyncCommand _saveButtonCommand;
        /// <summary>
        /// Runs the owner's edit callback, then builds the child cells that are not there yet, so a
        /// run adds no second set of entry cells to ListItems.
        /// </summary>
        public MvxAsyncCommand SaveButtonCommand => _saveButtonCommand = _saveButtonCommand ?? new MvxAsyncCommand(async () =>
        {
            await _editCardFunction(paymentInstrumentId);
            SetPropertyValues();
        });

        private IMvxAsyncCommand _editButtonCommand;
        public IMvxAsyncCommand EditButtonCommand => _editButtonCommand = _editButtonCommand ?? new MvxAsyncCommand(async () =>
        {            
            // EditCardValues runs on a background task and is awaited, so its toggle comes
            // before the visibility changes below.
            await Task.Factory.StartNew(() => { EditCardValues(); });
            
            
            
            // Whatever state the toggle in EditCardValues left, these two assignments end with the
            // CVV view shown and the edit view hidden.
            ShowEditViewVisibilty = false;
            ShowCVVViewVisibilty = true;
        });

        private IMvxAsyncCommand _deleteButtonCommand;
        public IMvxAsyncCommand DeleteButtonCommand => _deleteButtonCommand = _deleteButtonCommand ?? new MvxAsyncCommand(async () =>
        {
            // The steps run in this order: analytics with the card, then both overlays are hidden,
            // then the owner deletes by paymentInstrumentId, then the close callback runs. If the
            // delete callback throws, the close callback is skipped.
            _ = await _aggregatedServices.AnalyticsService.TrackSearchPaymentRemoveCard(paymentCard);
            ShowEditViewVisibilty = false;
            ShowCVVViewVisibilty = false;
            await _deleteCardFunction(paymentInstrumentId);
            await _closeShowinfo();
        });

        private EntryCardCellViewModel _cardNumberEntry;
        private EntryDatePickerCellViewModel _expirationDateEntry;
        /// <summary>
        /// Also marks that the entry rows exist, because SetPropertyValues builds them only while
        /// this is null.
        /// </summary>
        public EntrySecureCodeCellViewModel _securityCodeEntry;
        private UpdateDismissCellViewModel _buttonEntry;

        private CustomerPaymentInstrument _paymentInstrument;
        /// <summary>
        /// Never null: an instrument without an id gives an empty string, and that string still
        /// goes to the edit and delete callbacks.
        /// </summary>
        public readonly string paymentInstrumentId;
        private readonly Func<string, Task> _editCardFunction;
        private readonly Func<string, Task> _deleteCardFunction;
        private readonly Func<Task> _closeShowinfo;
        /// <summary>
        /// The selection flag read by HandleExpand and IsChecked; SetSelected and SetSelectionImage
        /// write it.
        /// </summary>
        private bool _isSelected;
        /// <summary>
        /// Built once in the constructor. The same instance goes to analytics,
        /// Settings.SetPaymentDetails and UpdateCreditCard, and its SecurityCode and IsSelected are
        /// updated in place.
        /// </summary>
        public PaymentCard paymentCard;
        /// <summary>
        /// Only the IsExpired setter writes it; when it is true, HandleExpand shows the expired
        /// alert instead of expanding.
        /// </summary>
        private bool _isExpired;

        protected IMvxNavigationService NavigationService { get; }

        public string EditButtonTitle => Strings.Edit;

        public string DeleteButtonTitle => Strings.Delete;

        public CustomerPaymentInstrument PaymentInstrument
        {
            get => _paymentInstrument;
            set
            {
                _paymentInstrument = value;
                MutatePropertyChanged(() => PaymentInstrument);
            }
        }

        /// <summary>
        /// Fixed at construction by the isSelectedPaymentMethod callback; later selection changes
        /// go to _isSelected and leave this as it was.
        /// </summary>
        public bool Selected
        {
            get;
            private set;
        }

        public CreditCardExpandableCellViewModel(
                IAggregatedServices services,
                CustomerPaymentInstrument paymentInstrument,
                Func<string, Task> editCardFunction,
                Func<string, Task> deleteCardFunction,
                Func<PaymentCard, bool> isSelectedPaymentMethod,
                bool selectedPaymentmethodVisible,
                string orderTotal,
                Func<Task> showSecureInfo)
        {
            _aggregatedServices = services;
            _paymentInstrument = paymentInstrument;
            // A null id becomes an empty string, so neither the readonly field nor PaymentCard
            // holds null.
            paymentInstrumentId = paymentInstrument.PaymentInstrumentId ?? string.Empty;
            _editCardFunction = editCardFunction;
            _deleteCardFunction = deleteCardFunction;
            _userDialogs = UserDialogs.Instance;
            OrderTotal = orderTotal;
            _closeShowinfo = showSecureInfo;

            IsSelectedPaymentMethodVisible = selectedPaymentmethodVisible;

            SelectedApplePaymentImage = dtmMedia.IMAGE_CHECKOUT_APPLE_PAY_UNCHECK;

            SelectedAffirmPaymentImage = dtmMedia.IMAGE_CHECKOUT_AFFIRM;

            SelectedPayPalPaymentImage = dtmMedia.IMAGE_CHECKOUT_PAYPAL_UNCHECK;

            // Combines the instrument's card fields with Settings.CardFirstFour and CardLastFour
            // and with the session customer. A missing session or customer gives null for those
            // fields through the ?. chains. The tenth argument is true only when CardFirstFour is
            // non-empty.
            paymentCard = new PaymentCard(
                            paymentInstrumentId,
                            paymentInstrument.PrimaryFlag,
                            _paymentInstrument.PaymentCard.MaskedNumber,
                            _paymentInstrument.PaymentCard.CardType,
                            _paymentInstrument.PaymentCard.ExpirationYear,
                            _paymentInstrument.PaymentCard.ExpirationMonth,
                            _paymentInstrument.SecurityCode,
                            Settings.CardFirstFour,
                            Settings.CardLastFour,
                            !string.IsNullOrEmpty(Settings.CardFirstFour),
                            _aggregatedServices.SessionProvider.Session?.Customer?.Email,
                            _aggregatedServices.SessionProvider.Session?.Customer?.FirstName,
                            _aggregatedServices.SessionProvider.Session?.Customer?.LastName,
                            _aggregatedServices.SessionProvider.Session?.CustomerId,
                            _aggregatedServices.SessionProvider.Session?.Customer?.CustomerNo);

            // Must come after paymentCard is built, because the owner's callback decides selection
            // from it; _isSelected starts with the same value.
            Selected = isSelectedPaymentMethod(paymentCard);

            _isSelected = Selected;

            // Order matters here: the CVV length and title are set before the expired or
            // saved-card suffix is appended, and before SetPropertyValues builds the CVV entry
            // using that length.
            try
            {
                // The card type is looked up first, and the lookup result gives the maximum CVV
                // length; fields are written directly, so no notifications are raised.
                string securityCodeLength = CardImageManager.CardTypeLookUp(_paymentInstrument.PaymentCard.CardType);
                _securityCodeMaxLenght = CardImageManager.GetCardMaxcvvLength(securityCodeLength);

                CardInformation cardInformation = CardImageManager.GetCardInformation(_paymentInstrument.PaymentCard.CardType);
                _title = cardInformation?.CardDescription;

                SetSelectionImage(Selected);
                var LastDigits = _paymentInstrument.PaymentCard.NumberLastDigits;
                // Only the last four digits come from the card, shown after four masking stars.
                // For example, 1234 becomes "⋆⋆⋆⋆1234".
                var LastDigitsMasked = "⋆⋆⋆⋆" + LastDigits;
                _cardNumber = $"{Common.Localizations.ACCOUNT_BILLING_CARD_REDACTED} {LastDigitsMasked}";

                _cardImage = _paymentInstrument.PaymentCard.CardType.GetCardImage();
                string cardType = _paymentInstrument.PaymentCard.CardType.GetCardTitle(null); ;
                _cardType = cardType;

                string expirationMonth = _paymentInstrument.PaymentCard.ExpirationMonth.ToString();
                // The month is not zero-padded, so month 3 and year 2027 give Strings.Expiration
                // followed by "3/2027".
                _expirationDate = $"{Strings.Expiration} {expirationMonth}/{_paymentInstrument.PaymentCard.ExpirationYear}";

                // For an expired card the title gets a warning sign in front and Strings.Expired
                // after it, and no saved-card label is added.
                if (paymentCard.CreditCardExpired)
                {
                    this.ShowExpiredDate = false;
                    _title = "⚠ " + _title + Strings.Expired;
                }
                else
                {
                    this.ShowExpiredDate = true;
                    if (_isSelectedPaymentMethodVisible)
                    {
                        // The saved-card label is appended only when the selected-payment-method
                        // row is visible.
                        _title = _title + Common.Localizations.LABEL_SAVEDCARD;
                    }

                    if(paymentCard.CannotExpireInMonth()){
                        // A new DateTimeFormatInfo uses invariant month names, so month 3 gives
                        // "Mar" whatever the device language is.
                        System.Globalization.DateTimeFormatInfo mfi = new System.Globalization.DateTimeFormatInfo();
                        var monthName = mfi.GetAbbreviatedMonthName(_paymentInstrument.PaymentCard.ExpirationMonth);
                        // Worked case: 2027 has four digits, so 27 is used and the text becomes
                        // "Mar 27"; a two-digit year such as 27 is kept as it is.
                        var useShortYear = _paymentInstrument.PaymentCard.ExpirationYear.ToString().Length == 4;
                        var shortYear = _paymentInstrument.PaymentCard.ExpirationYear - 2000;
                        var year = useShortYear ? shortYear : _paymentInstrument.PaymentCard.ExpirationYear;

                        // ShowExpiryDate and ErrorText are set only in this branch, so for other
                        // cards they stay false and null.
                        ShowExpiryDate = true;
                        ErrorText = string.Format(Common.Localizations.CHECKOUT_ORDERREVIEW_CC_EXPIRY, $"{monthName} {year}");
                    }
                }

                SetPropertyValues();
                UpdateScheduleType();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Expands or collapses the child rows only for a card that is not flagged expired, was
        /// found unexpired at construction and is selected. If any of these conditions fails,
        /// including an unselected card, the expired alert is shown. Before toggling, it puts the
        /// instrument's saved values back into the entry rows, which drops unsaved typing.
        /// </summary>
        public void HandleExpand()
        {
            if (!_isExpired && _showExpiredDate && _isSelected)
            {
                // When the rows have not been built, nothing happens and no alert is shown.
                if (_listItems != null)
                {
                    if (_cardNumberEntry != null && _cardNumberEntry.Value != null)
                        _cardNumberEntry.Value = _paymentInstrument.PaymentCard.MaskedNumber;
                    // The expiry entry receives _expirationDate, the labelled text built in the
                    // constructor, in place of the bare month/year it was created with.
                    if (_expirationDateEntry != null && _expirationDateEntry.Value != null)
                        _expirationDateEntry.Value = _expirationDate;
                    if (_securityCodeEntry != null)
                        _securityCodeEntry.Value = _paymentInstrument.SecurityCode;

                    IsExpanded = !_isExpanded;
                    // The chevron follows the new state: expanded gives chevron_up and collapsed
                    // gives chevron_down.
                    ChevronImage = _isExpanded ? "chevron_up" : "chevron_down";
                }
            }
            else
            {
                _ = _userDialogs.AlertAsync("This payment method has expired.");
            }
        }

        /// <summary>
        /// Flips selection and collapses the rows through SetSelected, then sets the PayPal and
        /// Apple Pay check images to match.
        /// </summary>
        public void HandleSelection()
        {
            SetSelected(!_isSelected);
            SetSelectionImage(_isSelected);
        }

        /// <summary>The card is the chosen payment (checkout's card list toggles it).</summary>
        public bool IsChecked
        {
            get => _isSelected;
            set => SetSelected(value);
        }

        /// <summary>Subscriptions this card pays, kept with the card being edited.</summary>
        public string SubscriptionId { get; set; }

        /// <summary>
        /// Shows the card's child rows under its row at index: children gives how many rows each
        /// child group takes; the entry rows are built first if they are not there yet.
        /// </summary>
        public void UpdateChildren(int index, int[] children)
        {
            SetPropertyValues();
            // ItemCount is the smaller of the built row count and the requested total. With 6 rows
            // and children {2, 3} it is 5 and the card expands; null or empty children give 0 and
            // the card collapses.
            ItemCount = Math.Min(_listItems?.Count ?? 0, children?.Sum() ?? 0);
            IsExpanded = ItemCount > 0;
        }

        public bool IsExpired
        {
            get => _isExpired;
            set
            {
                _isExpired = value;
                MutatePropertyChanged(() => IsExpired);
            }
        }

        /// <summary>
        /// The selection cell and divider are added only once. The entry cells are added once too,
        /// and only when the instrument has a security code.
        /// </summary>
        private void SetPropertyValues()
        {
            try
            {
                if (_listItems == null)
                {
                    // Assigned through the property so the view is notified; the rows below are
                    // then added to that same collection.
                    ListItems = new ObservableCollection<BaseCellViewModel>();
                    // The tap handler of the selection cell: it flips paymentCard.IsSelected,
                    // clears every header cell in this list, stores the preferred payment method
                    // and passes the new state to EditCardSelected.
                    var selectionCellViewModel = new SelectionCellViewModel(async _ =>
                    {
                        var isSelected = !paymentCard.IsSelected;
                        // ToList takes a copy, so the loop walks a snapshot of the rows.
                        _listItems.ToList().ForEach(x =>
                        {
                            if (x is CreditCardHeaderCellViewModel p)
                            {
                                p.SetSelected(false);
                            }
                        });

                        var selectionCell = new SelectionCellViewModel(x =>
                           {
                               x.IsSelected = false;
                               x.SetSelected(false);
                           });

                        Settings.PreferredPaymentMethod = selectionCell.HeaderCell.checkoutSelectionPaymentConsumer;
                        // Set before EditCardSelected runs, so the card already holds the new
                        // state when the visibilities change.
                        paymentCard.IsSelected = isSelected;
                        EditCardSelected(isSelected);
                        await Task.CompletedTask;
                    },
                    paymentCard);
                
                    // Starts from the Selected value fixed at construction, not from the current
                    // _isSelected.
                    selectionCellViewModel.IsSelected = Selected;

                    _listItems.Add(selectionCellViewModel);
                
                    _listItems.Add(new CheckoutHorizontalSeparatorViewModel());
                }

                // Because _securityCodeEntry serves as the built marker, these rows are added at
                // most once, however often this method runs.
                if (_paymentInstrument.SecurityCode != null && _securityCodeEntry == null)
                {

                    // The card number and expiry rows are read-only; only the CVV row can be
                    // edited.
                    EntryCardCellViewModel entryCardCellViewModel = new EntryCardCellViewModel(Strings.CardNumber, string.Empty, null, null)
                    {
                        Value = _paymentInstrument.PaymentCard.MaskedNumber != null ? _paymentInstrument.PaymentCard.MaskedNumber : "",
                        IsEnabled = false
                    };
                    _cardNumberEntry = entryCardCellViewModel;
                    _listItems.Add(entryCardCellViewModel);

                    EntryDatePickerCellViewModel entryDatePickerCellViewModel = new EntryDatePickerCellViewModel(Strings.ExpirationDate, string.Empty, null)
                    {
                        Value = _paymentInstrument.PaymentCard.ExpirationMonth + "/" + _paymentInstrument.PaymentCard.ExpirationYear,
                        IsEnabled = false
                    };
                    _expirationDateEntry = entryDatePickerCellViewModel;
                    _listItems.Add(entryDatePickerCellViewModel);

                    // MaxLength uses the CVV length from the constructor's card-type lookup, which
                    // runs before the constructor calls this method.
                    EntrySecureCodeCellViewModel entryCvvCellViewModel = new EntrySecureCodeCellViewModel(Common.Localizations.CHECKOUT_ORDERREVIEW_SECURECODE)
                    {
                        Value = _paymentInstrument.SecurityCode != null ? _paymentInstrument.SecurityCode : "",
                        MaxLength = _securityCodeMaxLenght,
                        IsEnabled = true,
                        OnSecureCodeTextChanged = async () =>
                        {
                            ShowCVVErrorMessage = false;
                        }
                    };
                    _securityCodeEntry = entryCvvCellViewModel;
                    _listItems.Add(entryCvvCellViewModel);

                    // The first callback records a CVV-info analytics event, the second validates
                    // and saves the CVV, and the third collapses the card and swaps the CVV view
                    // for the edit view.
                    UpdateDismissCellViewModel dismissCell = new UpdateDismissCellViewModel(
                        Common.Localizations.UPDATE_SECURECODE,
                        false,
                        async () =>
                        {
                            await _aggregatedServices.AnalyticsService.TrackSearchPaymentCVVInfo(paymentCard);
                        },
                        async () =>
                        {
                            // Accepts 3 or 4 characters. "12" or "12345" shows the error and saves
                            // nothing, while "123" and "1234" continue.
                            if (entryCvvCellViewModel.Value.Length < 3 || entryCvvCellViewModel.Value.Length > 4)
                            {
                                ShowCVVErrorMessage = true;
                                return;
                            }

                            ShowCVVErrorMessage = false;

                            // The new code is written into the instrument and the card first, then
                            // saved to Settings and sent through UpdateCreditCard. If either call
                            // throws, the remaining statements don't run and the CVV view stays
                            // open.
                            _paymentInstrument.SecurityCode = entryCvvCellViewModel.Value;
                            paymentCard.SecurityCode = entryCvvCellViewModel.Value;
                            await Settings.SetPaymentDetails(paymentCard);
                            await _aggregatedServices.CustomerService.UpdateCreditCard(paymentCard);

                            _securityCodeEntry.Value = entryCvvCellViewModel.Value;
                            // After the CVV view is hidden, HandleExpand toggles the rows, subject
                            // to its own selection and expiry checks.
                            ShowCVVViewVisibilty = false;
                            HandleExpand();
                        },
                        async () =>
                        {
                            this.IsExpanded = false;
                            this.ShowCVVViewVisibilty = false;
                            this.ShowEditViewVisibilty = true;
                            await Task.CompletedTask;
                        },
                        this);

                    _buttonEntry = dismissCell;
                    _listItems.Add(dismissCell);

                    // When the list was created empty in this same call, this is 6: selection,
                    // divider, number, expiry, CVV and the update cell.
                    ItemCount = _listItems.Count;
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Toggles the CVV view and puts the saved code back into the CVV entry, dropping any
        /// unsaved text.
        /// </summary>
        private void EditCardValues()
        {
            ShowCVVViewVisibilty = !_showCVVViewVisibilty;

            if(_listItems != null && _securityCodeEntry != null)
            {
                _securityCodeEntry.Value = _paymentInstrument.SecurityCode;
            }
        }

        /// <summary>
        /// Always collapses the rows, so any change of selection closes an open card.
        /// </summary>
        public void SetSelected(bool isSelected)
        {
            _isSelected = isSelected;
            ShowCreditCardViewVisibility = isSelected;
            IsExpanded = false;
        }

        /// <summary>
        /// Hides all four payment views and clears the CVV text, then SetSelected shows the card
        /// view again only when isSelected is true. SetSelected must run last for that card view to
        /// end up visible.
        /// </summary>
        public void EditCardSelected(bool isSelected)
        {
            
            ShowApplePayViewVisibility = false;
            ShowAffirmViewVisibility = false;
            ShowPayPalViewVisibility = false;
            ShowCreditCardViewVisibility = false;

            // clear the text box of the securecode
            // so that the new security code will be entered
            if(_securityCodeEntry != null)
                _securityCodeEntry.Value = "";
            SetSelected(isSelected);
        }

        /// <summary>
        /// Also writes _isSelected, so calling it alone changes selection; the Affirm image is left
        /// unchanged.
        /// </summary>
        public void SetSelectionImage(bool isSelected)
        {
            _isSelected = isSelected;
            SelectedPayPalPaymentImage = isSelected ? dtmMedia.IMAGE_CHECKOUT_PAYPAL_CHECK : dtmMedia.IMAGE_CHECKOUT_PAYPAL_UNCHECK;
            SelectedApplePaymentImage = isSelected ? dtmMedia.IMAGE_CHECKOUT_APPLE_PAY_CHECK : dtmMedia.IMAGE_CHECKOUT_APPLE_PAY_UNCHECK;
        }

        /// <summary>
        /// Runs on a thread-pool task that is not awaited, so the visibility and image may change
        /// after this method returns. SetAffirmDismiss and SetPayPalDismiss below work the same
        /// way.
        /// </summary>
        public void SetApplePayDismiss(bool selected)
        {
            _ = Task.Run(() =>
            {
                ShowApplePayViewVisibility = selected;
                SelectedApplePaymentImage = selected ? dtmMedia.IMAGE_CHECKOUT_APPLE_PAY_CHECK : dtmMedia.IMAGE_CHECKOUT_APPLE_PAY_UNCHECK;
            });                                    
        }

        public void SetAffirmDismiss(bool selected)
        {
            _ = Task.Run(() =>
            {
                ShowAffirmViewVisibility = selected;
                // An unchecked Affirm option uses the plain IMAGE_CHECKOUT_AFFIRM, the same image
                // set at construction.
                SelectedAffirmPaymentImage = selected ? dtmMedia.IMAGE_CHECKOUT_AFFIRM_CHECK : dtmMedia.IMAGE_CHECKOUT_AFFIRM;
            });
        }

        public void SetPayPalDismiss(bool selected)
        {
            _ = Task.Run(() =>
            {
                ShowPayPalViewVisibility = selected;
                SelectedPayPalPaymentImage = selected ? dtmMedia.IMAGE_CHECKOUT_PAYPAL_CHECK : dtmMedia.IMAGE_CHECKOUT_PAYPAL_UNCHECK;
            });
        }
    }
}
