/*
 * Presents one saved payment card in the order summary and collects its security code. The
 * constructor stores the card and copies its title, image, holder and expiry text into bindable
 * properties once, so later changes to the card object do not reach the cell. The edit command
 * comes from the caller, while the CVV info command shows an alert through the injected dialog
 * service. ValidateCvv is called from outside; it returns the result and also sets ErrorText for
 * display.
 */
using System.Threading.Tasks;
using Acr.UserDialogs;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class OrderSummaryPaymentMethodCellViewModel : BaseCellViewModel
    {
        #region Properties

        private string _cardTitle;
        public string CardTitle
        {
            get { return _cardTitle; }
            set { SetProperty(ref _cardTitle, value); }
        }

        private string _cardImage;
        public string CardImage
        {
            get { return _cardImage; }
            set { SetProperty(ref _cardImage, value); }
        }

        private string _holderName;
        public string HolderName
        {
            get { return _holderName; }
            set { SetProperty(ref _holderName, value); }
        }

        private string _expirationDate;
        public string ExpirationDate
        {
            get { return _expirationDate; }
            set { SetProperty(ref _expirationDate, value); }
        }

        private string _securityCode;
        public string SecurityCode
        {
            get { return _securityCode; }
            set { SetProperty(ref _securityCode, value); }
        }

        /// <summary>
        /// Starts at 4 and is only exposed for binding; ValidateCvv checks a minimum length, not
        /// this maximum.
        /// </summary>
        private int _securityCodeMaxLenght = 4;
        public int SecurityCodeMaxLenght
        {
            get { return _securityCodeMaxLenght; }
            set { SetProperty(ref _securityCodeMaxLenght, value); }
        }


        public IMvxAsyncCommand EditButtonCommand { get; set; }

        IMvxAsyncCommand _cvvInfoButtonCommand;
        /// <summary>
        /// Created on first read and cached, so every binding gets the same command instance.
        /// </summary>
        public IMvxAsyncCommand CVVInfoButtonCommand => _cvvInfoButtonCommand = _cvvInfoButtonCommand ?? new MvxAsyncCommand(OnCVVInfoButtonClicked);

        readonly IUserDialogs _userDialogs;

        /// <summary>
        /// Kept public so callers can read back which card this cell shows.
        /// </summary>
        public readonly PaymentCard PaymentCard;
        #endregion

        #region Validation
        private string _errorText;
        public string ErrorText
        {
            get { return _errorText; }
            set { SetProperty(ref _errorText, value); }
        }
        #endregion

        #region Constructor

        public OrderSummaryPaymentMethodCellViewModel(IUserDialogs userDialogs, PaymentCard paymentCard, IMvxAsyncCommand editButtonCommand)
        {
            EditButtonCommand = editButtonCommand;
            _userDialogs = userDialogs;
            PaymentCard = paymentCard;
            SetPropertyValues(PaymentCard);
        }
        #endregion

        #region Methods

        private Task OnCVVInfoButtonClicked()
        {
            return _userDialogs.AlertAsync(Strings.CVVInfo);
        }

        private void SetPropertyValues(PaymentCard paymentCard)
        {
            CardTitle = paymentCard.CardType.GetCardTitle(paymentCard.NumberLastDigits);
            CardImage = paymentCard.CardType.GetCardImage();
            HolderName = paymentCard.Holder;
            ExpirationDate = CardTypeExtensions.ExpirationDisplayString(paymentCard);
        }

        public bool ValidateCvv()
        {
            // A code passes with three or more characters: null, empty or "12" fails, while "123"
            // and "1234" pass; the characters are not checked for digits.
            var isValid = !string.IsNullOrEmpty(SecurityCode) && SecurityCode.Length >= 3;
            if (isValid == true)
            {
                // Clearing ErrorText on success removes a message left from an earlier failed
                // check.
                ErrorText = null;
                return isValid;
            }

            ErrorText = Strings.CVVRequired;
            return isValid;
        }


        #endregion

    }
}
