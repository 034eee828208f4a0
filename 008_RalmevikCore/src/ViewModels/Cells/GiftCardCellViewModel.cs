/*
 * Gift-card row that wraps a customer payment instrument for display and selection. The issuer
 * name, issuer image and balance text are constant strings set in the constructor, and the expiry
 * colour comes from the card's CreditCardExpired flag. ItemSelectedCommand toggles Selected and
 * swaps the checkbox image to match.
 */
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.DTO.Constants;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class GiftCardCellViewModel : BaseCellViewModel, ICustomerPaymentInstrumentProvider
    {
        private string _selectedImage, _selectedImageName, _unselectedImageName;
        private string _cardIssuer, _balance, _expirationDate;
        private System.Drawing.Color _expirationDateColor;
        private string _issuerImage;

        public bool Selected { get; private set; }

        public string SelectedImage
        {
            get => _selectedImage;
            set => SetProperty(ref _selectedImage, value);
        }

        public string SelectedImageName
        {
            get => _selectedImageName;
            set => SetProperty(ref _selectedImageName, value);
        }

        public string UnselectedImageName
        {
            get => _unselectedImageName;
            set => SetProperty(ref _unselectedImageName, value);
        }

        public string CardIssuer
        {
            get => _cardIssuer;
            set => SetProperty(ref _cardIssuer, value);
        }

        public string Balance
        {
            get => _balance;
            set => SetProperty(ref _balance, value);
        }

        public string ExpirationDate
        {
            get => _expirationDate;
            set => SetProperty(ref _expirationDate, value);
        }

        public System.Drawing.Color ExpirationDateColor
        {
            get => _expirationDateColor;
            set => SetProperty(ref _expirationDateColor, value);
        }

        public string IssuerImage
        {
            get => _issuerImage;
            set => SetProperty(ref _issuerImage, value);
        }

        /// <summary>
        /// Replacing the instrument later does not refresh the display fields, which are set only
        /// in the constructor.
        /// </summary>
        public CustomerPaymentInstrument PaymentInstrument { get; set; }

        private IMvxCommand _itemSelectedCommand;
        public IMvxCommand ItemSelectedCommand
        {
            get => _itemSelectedCommand ?? (_itemSelectedCommand = new MvxCommand(SetSelected));
        }

        public GiftCardCellViewModel(CustomerPaymentInstrument paymentInstrument)
        {
            PaymentInstrument = paymentInstrument;
            // paymentInstrument and its PaymentCard are dereferenced, so both must be non-null.
            var paymentCard = paymentInstrument.PaymentCard;
            CardIssuer = "Sense & Dispense";
            IssuerImage = "ic_ralmevikgc";
            Balance = Strings.RemainingBalance + " $50.00";
            // An expired card shows its date colour as StatusRed; otherwise it is Black.
            ExpirationDateColor = paymentCard.CreditCardExpired ? Colors.StatusRed : Colors.Black;
            SelectedImageName = "ic_checkbox_checked";
            UnselectedImageName = "ic_checkbox_unchecked";
            // Selected is false at this point, so every cell starts with the unchecked image.
            SelectedImage = Selected ? SelectedImageName : UnselectedImageName;
        }

        private void SetSelected()
        {
            // Selected has a private setter, so this command is the only way the shown code
            // changes it, and the image is derived again after each flip.
            Selected = !Selected;
            SelectedImage = Selected ? SelectedImageName : UnselectedImageName;
        }
    }    
}
