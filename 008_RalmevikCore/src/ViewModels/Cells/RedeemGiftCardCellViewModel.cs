using Ralmevik.Core.Tools.Enums;
using MvvmCross.Commands;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace Ralmevik.Core.ViewModels.Cells
{
    using System;
    using System.Threading.Tasks;

    public class RedeemGiftCardCellViewModel : BaseCellViewModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public RedeemGiftCardCellViewModel(Func<string, string, Task> cardDetail, Func<double, string, string, System.Threading.Tasks.Task> _manualcardDetail)
        {
        }

        public string CheckBalanceTitle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        public ButtonStyle ButtonStyle
        {
            get => _buttonStyle;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._buttonStyle = value;
        }

        private ButtonStyle _buttonStyle = default(ButtonStyle);
        private Func<string, string, System.Threading.Tasks.Task> _cardDetail = default(Func<string,string, Task>);

        public MvxAsyncCommand CheckBalanceCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        private MvxAsyncCommand _checkBalanceCommand = default(MvxAsyncCommand);
        private Func<double, string, string, System.Threading.Tasks.Task> _manualgiftcardDetail = default(Func<double, string, string, System.Threading.Tasks.Task>);

        public IMvxAsyncCommand RedeemButtonCommand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
        }

        private MvxAsyncCommand _redeemButtonCommand = default(MvxAsyncCommand);

        public bool IsEnabled
        {
            get => isEnabled;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.isEnabled = value;
        }

        private bool isEnabled = default(bool);

        public bool ApplyButtonEnabled
        {
            get => _applyButtonEnabled;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._applyButtonEnabled = value;
        }

        private bool _applyButtonEnabled = default(bool);

        public string CardNumber
        {
            get => _cardNumber;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._cardNumber = value;
        }

        private string _cardNumber = default(string);

        public string CardPin
        {
            get => _cardPin;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._cardPin = value;
        }

        private string _cardPin = default(string);

        public string CardAmount
        {
            get => _cardAmount;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._cardAmount = value;
        }

        private string _cardAmount = default(string);

        public string Balance
        {
            get => _balance;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._balance = value;
        }

        private string _balance = default(string);

        public bool BalanceVisibility
        {
            get => _balanceVisibility;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._balanceVisibility = value;
        }

        private bool _balanceVisibility = default(bool);

        public string ErrorCardMessage
        {
            get => _errorCardMessage;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._errorCardMessage = value;
        }

        private string _errorCardMessage = default(string);

        public bool ErrorCardMessageVisibility
        {
            get => _errorCardMessageVisibility;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._errorCardMessageVisibility = value;
        }

        private bool _errorCardMessageVisibility = default(bool);

        public string ErrorRedeemMessage
        {
            get => _errorRedeemMessage;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._errorRedeemMessage = value;
        }

        private string _errorRedeemMessage = default(string);

        public bool ErrorRedeemMessageVisibility
        {
            get => _errorRedeemMessageVisibility;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._errorRedeemMessageVisibility = value;
        }

        private bool _errorRedeemMessageVisibility = default(bool);

        public string FinalLabel
        {
            get => _finalLabel;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._finalLabel = value;
        }

        private string _finalLabel = default(string);

        public bool FinalLabelVisibility
        {
            get => _finalLabelVisibility;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._finalLabelVisibility = value;
        }

        private bool _finalLabelVisibility = default(bool);

        public TextInputType InputType
        {
            get => _inputType;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._inputType = value;
        }

        private TextInputType _inputType = default(TextInputType);

        public delegate void TextChangedHandler(RedeemGiftCardCellViewModel zipDialogViewModel, EventArgs e);

        public RedeemGiftCardCellViewModel.TextChangedHandler textChangedHandler;
        public System.EventArgs e;
        /// <summary>
        /// A null or empty message hides the card error, and any other text shows it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetErrorCardMessage(string errorMessage)
        {
            ErrorCardMessage = errorMessage;
            ErrorCardMessageVisibility = !string.IsNullOrEmpty(errorMessage);
        }

        /// <summary>
        /// The redeem error and the balance and final-amount labels exclude each other: any text
        /// hides both labels, while null or empty shows them and hides the error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRedeemErrorCardMessage(string errorMessage)
        {
            ErrorRedeemMessage = errorMessage;
            BalanceVisibility = FinalLabelVisibility = string.IsNullOrEmpty(errorMessage);
            ErrorRedeemMessageVisibility = !string.IsNullOrEmpty(errorMessage);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowCardBalance(double balance, string expiry, double remainingOrderTotal)
        {
            // Both totals are kept for TextChanged, which compares later amounts against them.
            _remainingOrderTotal = RemainingOrderTotal = remainingOrderTotal;
            _giftCardBalance = GiftCardBalance = balance;

            // The remainder is NaN when the amount converts to zero (null or "0"), since x % 0 is
            // NaN for doubles, or when the balance is NaN. The full balance is then shown, so 60
            // gives "$60.00", and redeem and both labels are switched off.
            if (double.IsNaN(balance % System.Convert.ToDouble(_cardAmount)))
            {
                Balance = string.Format("${0:0.00}", balance);
                IsEnabled = false;
                BalanceVisibility = false;
                FinalLabelVisibility = false;
            }
            else
            {
                // Otherwise the balance label shows what is left after whole amounts are taken,
                // and the final label shows the smaller of balance and amount owed. Balance 60,
                // amount "25" and owed 40 give "$10.00" and "$40.00".
                Balance = string.Format("${0:0.00}", System.Convert.ToDouble(balance % System.Convert.ToDouble(_cardAmount)));
                FinalLabel = string.Format("${0:0.00}", Math.Min(balance, remainingOrderTotal));

                // An exact multiple leaves nothing over, as with balance 50 and amount 25, so
                // redeem and both labels are switched off.
                if (System.Convert.ToDouble(balance % System.Convert.ToDouble(_cardAmount)) == 0)
                {
                    IsEnabled = false;
                    BalanceVisibility = false;
                    FinalLabelVisibility = false;
                }
            }

            // The expiry text reuses the redeem-error slot and shows only when non-empty.
            ErrorRedeemMessage = expiry;
            ErrorRedeemMessageVisibility = !string.IsNullOrEmpty(expiry);
        }

        /// <summary>
        /// Runs after an input changes. The card-number checks return early, so a bad number skips
        /// every amount check below.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void TextChanged()
        {
            // While a redeem error shows in decimal mode, every edit is ignored, including the
            // apply-button update. The error must first be cleared through ShowCardBalance or
            // SetRedeemErrorCardMessage.
            if (_inputType == TextInputType.Decimal && !string.IsNullOrEmpty(_errorRedeemMessage))
            {
                return;
            }

            // Apply is enabled only when amount, number and PIN all hold text, and their content
            // is not checked here.
            if (string.IsNullOrEmpty(_cardAmount) || string.IsNullOrEmpty(_cardNumber) || string.IsNullOrEmpty(_cardPin))
            {
                ApplyButtonEnabled = false;
            }
            else
            {
                ApplyButtonEnabled = true;
            }

            // Only a complete 19-character number in numeric mode is checked. It must start with 6
            // and then contain ASCII digits only, and each failure sets the card error and stops.
            if (_inputType == TextInputType.Numeric && _cardNumber.Length == 19)
            {
                if (_cardNumber.Substring(0, 1) != "6")
                {
                    SetErrorCardMessage("Please enter a valid Card Number.");
                    return;
                }

                if (!digitsOnly.IsMatch(_cardNumber))
                {
                    SetErrorCardMessage("Please enter a valid 19 digit Number.");
                    return;
                }

            }

            // Amount checks run only after a balance has been shown, since the remaining total
            // starts at zero, and only for an amount that reads as a number.
            if (_inputType == TextInputType.Decimal && _remainingOrderTotal != 0.0d && double.TryParse(_cardAmount, out _))
            {
                // An amount above what is owed but below the balance shows the balance and hides
                // the final label. Owed 20, balance 60 and amount 25 take this branch.
                if (System.Convert.ToDouble(_cardAmount) > _remainingOrderTotal && System.Convert.ToDouble(_cardAmount) < _giftCardBalance)
                {
                    FinalLabel = string.Empty;
                    BalanceVisibility = true;
                    FinalLabelVisibility = false;
                    IsEnabled = false;
                }
                else
                {
                    // Otherwise the final label is the balance rounded down to whole amounts.
                    // Balance 60, amount 25 and owed 40 give 60 - 10, shown as "$50.00".
                    FinalLabel = string.Format("${0:0.00}", System.Convert.ToDouble(_giftCardBalance) - (System.Convert.ToDouble(_giftCardBalance) % System.Convert.ToDouble(_cardAmount)));
                    FinalLabelVisibility = true;
                    IsEnabled = false;
                    BalanceVisibility = false;
                }

                // Cleared before the over-balance check so that an earlier message does not
                // outlive a valid amount.
                ErrorRedeemMessage = string.Empty;
                ErrorRedeemMessageVisibility = false;

                // An amount of 75 against a balance of 60 sets "...$75 is more than the available
                // balance of $60.00", which also hides both labels. The error then blocks further
                // decimal-mode checks through the early return. The balance is formatted with the
                // invariant culture and the amount with the current one.
                if (System.Convert.ToDouble(_cardAmount) > _giftCardBalance)
                {
                    SetRedeemErrorCardMessage("Gift Cards are only valid in $25 amounts. $" + System.Convert.ToDouble(_cardAmount) + " is more than the available balance of $" + _giftCardBalance.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
                }

                // With the final label hidden, an amount in (0, 25] also switches off redeem and
                // the balance label.
                if (_finalLabelVisibility == false)
                {
                    var amount = System.Convert.ToDouble(_cardAmount);
                    if (0 < amount && amount <= 25)
                    {
                        IsEnabled = false;
                        BalanceVisibility = false;
                        FinalLabelVisibility = false;
                    }
                }
            }
        }

        private double RemainingOrderTotal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._remainingOrderTotal = value;
        }

        private double GiftCardBalance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this._giftCardBalance = value;
        }

        private double _remainingOrderTotal = default(double);
        private double _giftCardBalance = default(double);
        /// <summary>
        /// Matches one or more ASCII digits and nothing else, so spaces or dashes fail.
        /// </summary>
        private Regex digitsOnly = new Regex("^[0-9]+$");
    }
}
