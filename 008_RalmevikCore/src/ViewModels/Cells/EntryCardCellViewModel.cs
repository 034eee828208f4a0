/*
 * Card-number entry cell built on the generic entry cell. Each text change first runs the base
 * clearing step, then tests the number against network regexes to pick a card image name and a
 * CardType. Validation rejects an unknown network before the inherited regex and external checks
 * run. A PropertyChanged handler registered in the constructor keeps CardImageUrl in step with
 * CardImage. The scan button shows only when a scan command was passed in.
 */
using FluentValidation;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.DTO.Enums;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public partial class EntryCardCellViewModel : EntryCellViewModel
    {
        private string _cardImage;
        public string CardImage
        {
            get => _cardImage;
            set => SetProperty(ref _cardImage, value);
        }

        public Tools.Enums.ButtonStyle ButtonStyle => Tools.Enums.ButtonStyle.Secondary;

        public IMvxAsyncCommand ScanCommand { get; set; }

        // The names the card entry cell binds by: computed from the members above.
        public bool ShowScanButton => ScanCommand != null;
        public bool IsRequired => IsRequiredVisibile;
        public string CardImageUrl => CardImage;
        public string DefaultCardImagePath => "ic_placeholdercard";
        private IMvxCommand _editingEndedCommand;
        /// <summary>
        /// Created on first access and then reused; ending an edit runs Validate.
        /// </summary>
        public IMvxCommand EditingEndedCommand => _editingEndedCommand ??= new MvxCommand(Validate);

        public override void Validate()
        {
            // An Unknown type fails at once with the network error and skips base.Validate, so the
            // regex and external checks run only after a network has been recognised.
            IsInvalid = CardType == CreditCardType.Unknown;
            if (IsInvalid)
            {
                ErrorMessage = IsInvalid ? Tools.Strings.InvalidCCNetwork : string.Empty;
                return;
            }
            
            base.Validate();
        }

        /// <summary>
        /// Plain auto-property with no change notification; bound views follow CardImage instead.
        /// </summary>
        public CreditCardType CardType { get; set; } = CreditCardType.Unknown;

        public EntryCardCellViewModel(string title, string placeholderText,

            string regex, IMvxAsyncCommand command, string errorMessage = null, bool required = true)
            : base(title, placeholderText, regex, errorMessage, required)
        {
            ScanCommand = command;
            // CardImageUrl follows CardImage.
            PropertyChanged += (sender, e) => { if (e.PropertyName == nameof(CardImage)) RaisePropertyChanged(nameof(CardImageUrl)); };
        }

        public override void TextChanged()
        {
            base.TextChanged();

            // Tests run in this order and the first match wins, so a value that matches several
            // patterns takes the earlier network.
            if (CardTypeRegex.VisaRegex.IsMatch(Value))
            {
                CardImage = "ic_visa";
                CardType = CreditCardType.Visa;
            }
            else if (CardTypeRegex.AmexRegex.IsMatch(Value))
            {
                CardImage = "ic_amex";
                CardType = CreditCardType.Amex;
            }
            else if (CardTypeRegex.DiscoverRegex.IsMatch(Value))
            {
                CardImage = "ic_discover";
                CardType = CreditCardType.Discover;
            }
            else if (CardTypeRegex.MasterCardRegex.IsMatch(Value))
            {
                CardImage = "ic_mastercard";
                CardType = CreditCardType.MasterCard;

            }
            else
            {
                // A value that matches no network resets to the placeholder image and Unknown, so
                // the next Validate fails with the network error.
                CardImage = "ic_placeholdercard";
                CardType = CreditCardType.Unknown;
            }
        }

    }
}
