namespace Ralmevik.Core.ViewModels.Cells
{
    public partial class CreditCardExpandableCellViewModel
    {
        /// <summary>
        /// The constructor fills the card's shown values straight into their fields; this tells
        /// the bound row they are set.
        /// </summary>
        private void UpdateScheduleType()
        {
            MutatePropertyChanged(() => Title);
            MutatePropertyChanged(() => CardNumber);
            MutatePropertyChanged(() => CardImage);
            MutatePropertyChanged(() => CardType);
            MutatePropertyChanged(() => ExpirationDate);
            MutatePropertyChanged(() => SecurityCodeMaxLenght);
        }
    }
}

namespace Ralmevik.Core.ViewModels.Cells
{
    using Acr.UserDialogs;
    using Ralmevik.Core.Models;

    public partial class CreditCardExpandableCellViewModel
    {
        /// <summary>
        /// The header row of the new-card form: the card number and expiry typed so far and
        /// whether the billing address is the shipping address.
        /// </summary>
        public CreditCardExpandableCellViewModel(string cardNumber, string expirationDate, bool billingAddressChecked)
        {
            paymentInstrumentId = string.Empty;
            _userDialogs = UserDialogs.Instance;
            _cardNumber = cardNumber;
            _expirationDate = expirationDate;
            BillingAddressChecked = billingAddressChecked;
        }

        public bool BillingAddressChecked { get; }

        /// <summary>The saved card the form edits, if any.</summary>
        public PaymentCardModel CardModel { get; set; }

        public string LastDigits { get; set; }
    }
}
