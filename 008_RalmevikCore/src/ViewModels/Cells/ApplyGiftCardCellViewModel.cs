/*
 * Holds a gift-card number entry and an Apply button whose command runs only when the entry has
 * exactly MaxCardLength characters. Every edit to GiftCardNumber re-queries the command. The
 * command's can-execute check also stores its result in ApplyButtonEnabled, so the bound button
 * state follows the text. Apply hands the entered number to the owner's callback.
 */
using System;
using System.Threading.Tasks;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Enums;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class ApplyGiftCardCellViewModel : BaseCellViewModel
    {

        private string _placeHolder;
        private int _maxCardLength;
        private string _addTitle;
        private string _giftCardNumber;
        private Func<string, Task> _applyGiftCard;
        private IMvxAsyncCommand _applyCommand;
        private bool _applyButtonEnabled;
        private ButtonStyle _applyButtonStyle = ButtonStyle.Secondary;

        public string PlaceHolder
        {
            get => _placeHolder;
            set => SetProperty(ref _placeHolder, value);
        }

        public int MaxCardLength
        {
            get => _maxCardLength;
            set => SetProperty(ref _maxCardLength, value);
        }

        public string AddTitle
        {
            get => _addTitle;
            set => SetProperty(ref _addTitle, value);
        }

        public string GiftCardNumber
        {
            get => _giftCardNumber;
            set
            {
                SetProperty(ref _giftCardNumber, value);
                // Makes bound views ask GiftCardIsValid again after each edit.
                ApplyGiftCardCommand.RaiseCanExecuteChanged();
            }
        }

        public ButtonStyle ApplyButtonStyle
        {
            get => _applyButtonStyle;
            set => SetProperty(ref _applyButtonStyle, value);
        }
        public IMvxAsyncCommand ApplyGiftCardCommand => _applyCommand ?? (_applyCommand = new MvxAsyncCommand(DoApplyGiftCard, GiftCardIsValid));

        public bool ApplyButtonEnabled
        {
            get => _applyButtonEnabled;
            set => SetProperty(ref _applyButtonEnabled, value);
        }


        public ApplyGiftCardCellViewModel(Func<string, Task> applyGiftCard, int maxCardLength)
        {
            AddTitle = Strings.Apply;
            PlaceHolder = Strings.CardNumber;
            _applyGiftCard = applyGiftCard;
            // Set through the field, so no change notification is raised for the initial length.
            _maxCardLength = maxCardLength;
        }



        private Task DoApplyGiftCard()
        {
            return _applyGiftCard.Invoke(GiftCardNumber);
        }

        private bool GiftCardIsValid()
        {
            // Side effect: ApplyButtonEnabled is updated each time the command is queried. With
            // MaxCardLength 16, a 15-character entry gives false and a 16-character one gives
            // true. With MaxCardLength 0, no entry passes, because empty text is rejected first.
            ApplyButtonEnabled = !string.IsNullOrEmpty(GiftCardNumber) && GiftCardNumber.Length == MaxCardLength;
            return ApplyButtonEnabled;
        }
    }
}
