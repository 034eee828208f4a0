/*
 * A row where the user types a promo code and applies it. Applying passes the current text to the
 * callback given to the constructor. Each change to Code re-checks whether the apply command can
 * run. That check also sets ApplyButtonEnabled, so the button state follows the text.
 * PromoCodeApplyCommand is built around this cell for applying from the entry.
 */
using System;
using MvvmCross.Commands;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class PromoCodeCellViewModel : BaseCellViewModel
    {
        private string _entryTitle;
        public string EntryTitle
        {
            get => _entryTitle;
            set => SetProperty(ref _entryTitle, value);
        }

        private string _placeHolder;
        public string PlaceHolder
        {
            get => _placeHolder;
            set => SetProperty(ref _placeHolder, value);
        }

        private string _addTitle;
        public string AddTitle
        {
            get => _addTitle;
            set => SetProperty(ref _addTitle, value);
        }

        private string _code;
        public string Code
        {
            get => _code;
            set
            {
                SetProperty(ref _code, value);
                // Reading ApplyCodeCommand creates it on first use, so this notification is always
                // possible. It calls CouponCodeIsValid again and updates ApplyButtonEnabled.
                ApplyCodeCommand.RaiseCanExecuteChanged();
            }
        }

        private Func<string, System.Threading.Tasks.Task> _addCode;

        /// <summary>
        /// Starts with the secondary button style.
        /// </summary>
        private ButtonStyle _applyButtonStyle = ButtonStyle.Secondary;
        public ButtonStyle ApplyButtonStyle
        {
            get => _applyButtonStyle;
            set => SetProperty(ref _applyButtonStyle, value);
        }

        private IMvxAsyncCommand _applyCommand;
        public IMvxAsyncCommand ApplyCodeCommand
        {
            // Built once. Its can-execute check is CouponCodeIsValid, so command state and
            // ApplyButtonEnabled are updated together.
            get => _applyCommand ?? (_applyCommand = new MvxAsyncCommand(DoApplyCode, CouponCodeIsValid));
        }

        /// <summary>What a promo code may hold: letters, digits and dashes.</summary>
        public static readonly string validationPattern = "^[A-Za-z0-9-]*$";

        private PromoCodeApplyCommand _applyCodeOnEditCommand;
        /// <summary>
        /// Created once on first read and handed this cell.
        /// </summary>
        public PromoCodeApplyCommand ApplyCommand => _applyCodeOnEditCommand ?? (_applyCodeOnEditCommand = new PromoCodeApplyCommand(this));

        private bool _applyButtonEnabled;
        public bool ApplyButtonEnabled
        {
            get => _applyButtonEnabled;
            set => SetProperty(ref _applyButtonEnabled, value);
        }

        private int _roundBottom;
        public int RoundBottom
        {
            get => _roundBottom;
            set => SetProperty(ref _roundBottom, value);
        }

        public PromoCodeCellViewModel(Func<string, System.Threading.Tasks.Task> addCode)
        {
            AddTitle = Strings.Apply;
            PlaceHolder = Strings.Code;
            _addCode = addCode;
            EntryTitle = Strings.PromoCode;
        }

        private async System.Threading.Tasks.Task DoApplyCode()
        {
            // Sends the current Code unchanged to the callback and completes when the callback's
            // task does.
            await _addCode.Invoke(Code);
        }

        private bool CouponCodeIsValid()
        {
            // Null or empty text disables applying; any other text enables it. The value is stored
            // so the button binding updates as a side effect of the check.
            ApplyButtonEnabled = !string.IsNullOrEmpty(Code);
            return ApplyButtonEnabled;
        }

        public void SetHasRoundBottom()
        {
            // Sets RoundBottom to 10; it is 0 until this is called.
            RoundBottom = 10;
        }
    }
}
