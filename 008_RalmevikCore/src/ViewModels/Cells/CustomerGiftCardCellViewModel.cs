/*
 * Display model for one gift card row, built from a CustomerGiftCardItem. It turns the card's
 * number, expiry, type, pin and balance into bound strings, sets a fixed details text, and keeps
 * the item itself in GiftCard. The two constructors differ in the initial selection state and in
 * the second one's stored selection callback. The read-only properties at the end give the same
 * values under the names a table cell binds to.
 */
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using System;
using System.Threading.Tasks;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// Gift card cell. when used in "edit mode", selection will use the provided callbavk instead of doing the default card selection behaviour
    /// </summary>
    public class CustomerGiftCardCellViewModel : BaseCellViewModel
    {
        /// <summary>
        /// The source item is kept as received, so code that reads a row can get back to the card
        /// data.
        /// </summary>
        public readonly CustomerGiftCardItem GiftCard;
        private string _cardNumber;
        private string _cardDetails;
        private string _cardType;
        private string _pin;
        private string _expiration;
        private string _balance;
        private bool _isSelected;

        /// <summary>
        /// default construct when is card listed on main screen, not on selection
        /// </summary>
        /// <param name="giftCard"></param>
        public CustomerGiftCardCellViewModel(CustomerGiftCardItem giftCard)
        {
            CardNumber = $"{giftCard.Number}";
            CardDetails = "קיימת יתרה";
            // The expiry is ActivationDate plus Expires_after_days, shown as month/year; for
            // example, an activation in mid-March plus 30 days lands in mid-April and shows as 04/
            // followed by the two-digit year. An activation date formatted as "01/01" (January of
            // a year ending in 01, which includes the default DateTime value) takes the same
            // branch as a missing date and gets the no-limit text.
            if (giftCard.ActivationDate.HasValue && giftCard.ActivationDate?.ToString("MM/yy") != "01/01")
                Expiration = $"בתוקף עד {giftCard.ActivationDate.Value.AddDays(giftCard.Expires_after_days).ToString("MM/yy")}";
            else
                Expiration = "בלי הגבלת תוקף";
            // Both constructors use the same fixed image name, bottom margin of -10 and details
            // text; only the selection state differs.
            IsSelected = false;
            SelectedCardImage = "unchecked";
            BottomMargin = -10;
            CardType = giftCard.Type;
            Pin = giftCard.Pin;
            // The "{0:n2}" format gives group separators and two decimals in the current culture;
            // for example, 1234.5 becomes 1,234.50 under en-US formatting.
            Balance = $"יתרה: {string.Format("{0:n2}", giftCard.Balance)}";
            GiftCard = giftCard;
        }

        public CustomerGiftCardCellViewModel(CustomerGiftCardItem giftCard, bool isSelected,
            Func<BaseCellViewModel, Task> onCardSelection)
        {
            CardNumber = $"{giftCard.Number}";
            CardDetails = "קיימת יתרה";
            // Same expiry rule as the first constructor: a missing date, or one formatting to
            // "01/01", yields the no-limit text.
            if (giftCard.ActivationDate.HasValue && giftCard.ActivationDate?.ToString("MM/yy") != "01/01")
                Expiration = $"בתוקף עד {giftCard.ActivationDate.Value.AddDays(giftCard.Expires_after_days).ToString("MM/yy")}";
            else
                Expiration = "בלי הגבלת תוקף";
            IsSelected = isSelected;
            SelectedCardImage = "unchecked";
            BottomMargin = -10;
            _onCardSelection = onCardSelection;
            CardType = giftCard.Type;
            Pin = giftCard.Pin;
            // Uses the same balance formatting as the first constructor, with two decimals and
            // group separators.
            Balance = $"יתרה: {string.Format("{0:n2}", giftCard.Balance)}";
            GiftCard = giftCard ?? new CustomerGiftCardItem();
        }

        public string CardNumber
        {
            get => _cardNumber;
            set => SetProperty(ref _cardNumber, value);
        }

        public string CardDetails
        {
            get => _cardDetails;
            set => SetProperty(ref _cardDetails, value);
        }

        public string CardType
        {
            get => _cardType;
            set => SetProperty(ref _cardType, value);
        }

        public string Pin
        {
            get => _pin;
            set => SetProperty(ref _pin, value);
        }

        public string Expiration
        {
            get => _expiration;
            set => SetProperty(ref _expiration, value);
        }
        public string Balance
        {
            get => _balance;
            set => SetProperty(ref _balance, value);
        }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        private string _selectedCardImage;
        public string SelectedCardImage
        {
            get => _selectedCardImage;
            set => SetProperty(ref _selectedCardImage, value);
        }

        private int _bottomMargin;
        public int BottomMargin
        {
            get => _bottomMargin;
            set => SetProperty(ref _bottomMargin, value);
        }

        private bool _editMode;
        public bool EditMode
        {
            get => _editMode;
            set => SetProperty(ref _editMode, value);
        }

        private IMvxAsyncCommand _cardSelectionCommand;
        private Func<BaseCellViewModel, Task> _onCardSelection;

        public IMvxAsyncCommand CardSelectionCommand
        {
            get;
        }

        // The names its table cell binds the card by.
        public string AmountRemaining => Balance;
        public string Detail => CardDetails;
        public string TypeDescription => CardType;
        public string FormattedExpiration => Expiration;
        /// <summary>
        /// True only when Expiration is null or empty; both constructors always assign non-empty
        /// text, so rows built here start with it false.
        /// </summary>
        public bool HideExpiration => string.IsNullOrEmpty(Expiration);
    }
}
