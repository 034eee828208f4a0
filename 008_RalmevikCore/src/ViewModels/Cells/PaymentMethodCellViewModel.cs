/*
 * Builds one row of the saved payment methods list from a customer payment instrument. The
 * constructor reads the card once to set the title, image, expiry text and title color. It then
 * asks the caller's predicate whether this card is the selected one, and from that picks the radio
 * image and whether deletion is offered. Deleting hands the instrument id stored at construction
 * to the caller's delete function, which does the actual work.
 */
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class PaymentMethodCellViewModel : BaseCellViewModel, ICustomerPaymentInstrumentProvider
    {
        #region Properties
        private string _cardTypeTitle;
        public string CardTypeTitle
        {
            get { return _cardTypeTitle; }
            set { SetProperty(ref _cardTypeTitle, value); }
        }

        private string _expiredDate;
        public string ExpiredDate
        {
            get { return _expiredDate; }
            set { SetProperty(ref _expiredDate, value); }
        }

        private string _cardTypeImage;
        public string CardTypeImage
        {
            get { return _cardTypeImage; }
            set { SetProperty(ref _cardTypeImage, value); }
        }

        private System.Drawing.Color _cardTypeTitleColor;
        public System.Drawing.Color CardTypeTitleColor
        {
            get { return _cardTypeTitleColor; }
            set { SetProperty(ref _cardTypeTitleColor, value); }
        }


        private bool _isDeleteButtonVisible;
        public bool IsDeleteButtonVisible
        {
            get { return _isDeleteButtonVisible; }
            set { SetProperty(ref _isDeleteButtonVisible, value); }
        }

        private bool _isSelectedPaymentMethod;
        /// <summary>
        /// Controls whether the radio image is shown at all; the image itself reflects selection.
        /// </summary>
        public bool IsSelectedPaymentMethodVisible
        {
            get { return _isSelectedPaymentMethod; }
            set { SetProperty(ref _isSelectedPaymentMethod, value); }
        }

        private string _selectedPaymentMethodImage;
        public string SelectedPaymentMethodImage
        {
            get { return _selectedPaymentMethodImage; }
            set { SetProperty(ref _selectedPaymentMethodImage, value); }
        }


        IMvxAsyncCommand _deleteButtonCommand;
        public IMvxAsyncCommand DeleteButtonCommand => _deleteButtonCommand = _deleteButtonCommand ?? new MvxAsyncCommand(OnDeleteButtonClickedAsync);

        readonly Func<string, Task> _deleteCardFunction;
        /// <summary>
        /// Captured once in the constructor, so assigning a new PaymentInstrument later does not
        /// change which id the delete command sends.
        /// </summary>
        readonly string paymentInstrumentId;
        public CustomerPaymentInstrument PaymentInstrument { get; set; }
        #endregion

        #region Constructors

        public PaymentMethodCellViewModel(CustomerPaymentInstrument paymentInstrument,
                                          Func<string, Task> deleteCardFunction,
                                          Func<PaymentCard, bool> isSelectedPaymentMethod,
                                          bool selectedPaymentmethodVisible)
        {
            PaymentInstrument = paymentInstrument;
            _deleteCardFunction = deleteCardFunction;

            var paymentCard = paymentInstrument.PaymentCard;

            paymentInstrumentId = paymentInstrument.PaymentInstrumentId;
            CardTypeTitle = paymentCard.CardType.GetCardTitle(paymentCard.NumberLastDigits);
            CardTypeImage = paymentCard.CardType.GetCardImage();

            // Expired cards get the localized expired label with month/year and a light gray
            // title; other cards get black and an empty expiry string, so no stale text remains.
            if (paymentCard.CreditCardExpired == true)
            {
                ExpiredDate = $"{Strings.Expired} {paymentCard.ExpirationMonth}/{paymentCard.ExpirationYear}";
                CardTypeTitleColor = Colors.LightGrayBorderColor;
            }
            else
            {
                CardTypeTitleColor = Colors.Black;
                ExpiredDate = string.Empty;
            }

            // The predicate is called exactly once here; if the selection changes, this cell's
            // image and delete flag stay as they were until the cell is rebuilt.
            var isSelectedPayment = isSelectedPaymentMethod(paymentCard);
            // Delete is hidden for the selected card and for every PayPal instrument, whether
            // selected or not.
            IsDeleteButtonVisible = !isSelectedPayment && paymentInstrument.PaymentMethodId != DTO.Enums.PaymentMethodIdEnum.Paypal;
            IsSelectedPaymentMethodVisible = selectedPaymentmethodVisible;
            SelectedPaymentMethodImage = isSelectedPayment ? "ic_radio_button_checked" : "ic_radio_button_unchecked";
        }
        #endregion

        /// <summary>
        /// Returns the caller's task directly, so the async command completes only when the delete
        /// function does.
        /// </summary>
        private Task OnDeleteButtonClickedAsync() => _deleteCardFunction(paymentInstrumentId);
    }
}
