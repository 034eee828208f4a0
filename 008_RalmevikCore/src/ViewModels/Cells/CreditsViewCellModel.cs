/*
 * Backs a rewards-credit cell in checkout: an amount, a credit label, expiry text, a main action
 * button and an optional second action for ABH credits. The constructor fills the backing fields
 * directly, except for IsEnabled and ButtonStyle, which go through their setters. Every property
 * setter raises a change notification, so later updates reach the view. The owner supplies the
 * commands, and this class only holds them.
 */
using Ralmevik.Core.Tools.Enums;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class CreditsViewCellModel : BaseCellViewModel
    {
        #region Member Variables
        private string _rewardDollars;
        private string _creditTitle;
        private string _expireDate;
        /// <summary>
        /// The main button's command, handed in by the owner and replaceable through ActionCommand.
        /// </summary>
        private IMvxAsyncCommand _actionCommand;
        private string _ABHDetailsTitle;
        private IMvxAsyncCommand _ABHDetailsCommand;
        /// <summary>
        /// Backs ButtonTitle, which is the button's text, not a heading.
        /// </summary>
        private string _title;
        private bool _isABHCreditCell;
        private bool isEnabled;
        private ButtonStyle _buttonStyle;
        #endregion Member Variables

        #region Properties
        /// <summary>
        /// A read-only label that returns the current localization value each time, so it raises no
        /// notification.
        /// </summary>
        public string RedeemRewards => Common.Localizations.MY_REWARDS_CHECKOUT;

        public string RewardDollars
        {
            get => _rewardDollars;
            set
            {
                _rewardDollars = value;
                MutatePropertyChanged(() => RewardDollars);
            }
        }
        public string CreditTitle
        {
            get => _creditTitle;
            set
            {
                _creditTitle = value;
                MutatePropertyChanged(() => CreditTitle);
            }
        }
        public string ExpireDate
        {
            get => _expireDate;
            set
            {
                _expireDate = value;
                MutatePropertyChanged(() => ExpireDate);
            }
        }
        public IMvxAsyncCommand ActionCommand
        {
            get => _actionCommand;
            set
            {
                _actionCommand = value;
                MutatePropertyChanged(() => ActionCommand);
            }
           
        }
        public string ABHDetailsTitle
        {
            get => _ABHDetailsTitle;
            set
            {
                _ABHDetailsTitle = value;
                MutatePropertyChanged(() => ABHDetailsTitle);
            }
        }
        public IMvxAsyncCommand ABHDetailsCommand
        {
            get => _ABHDetailsCommand;
            set
            {
                _ABHDetailsCommand = value;
                MutatePropertyChanged(() => ABHDetailsCommand);
            }

        }

        public string ButtonTitle
        {
            get => _title;
            set
            {
                _title = value;
                MutatePropertyChanged(() => ButtonTitle);
            }
        }

        public bool IsABHCreditCell
        {
            get => _isABHCreditCell;
            set
            {
                _isABHCreditCell = value;
                MutatePropertyChanged(() => IsABHCreditCell);
            }
        }
        public bool IsEnabled
        {
            get => isEnabled;
            set
            {
                isEnabled = value;
                MutatePropertyChanged(() => IsEnabled);
            }
        }

        public ButtonStyle ButtonStyle
        {
            get => _buttonStyle;
            set
            {
                _buttonStyle = value;
                MutatePropertyChanged(() => ButtonStyle);
            }
        }
        #endregion Properties

        /// <summary>
        /// Only the title, amount, expiry text and command are required; the defaults give an
        /// enabled primary button with no ABH title, no ABH flag and no details command.
        /// </summary>
        public CreditsViewCellModel
        (
            string title,
            float availablePerks,
            string expireDate,
            IMvxAsyncCommand command,
            ButtonStyle buttonStyle = ButtonStyle.Primary,
            bool isEnabled = true,
            string abhTitle = "",
            bool isABHCell = false,
            IMvxAsyncCommand abhDetailsCommand = null
        )
        {
            _title = title;
            // The float's default ToString follows a literal dollar sign, so 12.5f gives "$12.5"
            // and 10f gives "$10" in an English culture, with no fixed two decimals.
            _rewardDollars = $"${availablePerks}";
            _expireDate = expireDate;
            // At construction the credit label is always the same localized text; only the
            // CreditTitle setter changes it.
            _creditTitle = Common.Localizations.MY_REWARDS_CREDITS;
            _actionCommand = command;
            _isABHCreditCell = isABHCell;
            _ABHDetailsTitle = abhTitle;
            // These two use their setters, so unlike the fields above they raise notifications
            // during construction.
            this.IsEnabled = isEnabled;
            _ABHDetailsCommand = abhDetailsCommand;
            this.ButtonStyle = buttonStyle;
        }
    }
}
