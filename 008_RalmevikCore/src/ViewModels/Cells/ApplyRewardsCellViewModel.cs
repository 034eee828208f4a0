/*
 * Holds a rewards amount entry and a Redeem button that passes the entered whole-number amount to
 * the owner's callback. Each edit to Amount re-queries the command. The can-execute check clears
 * text that is not an integer and caps values above the constructor's maxAmount, writing the cap
 * back into Amount. Running the command parses Amount again and calls the callback only when it
 * parses.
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
    public class ApplyRewardsCellViewModel : BaseCellViewModel
    {
        private string _entryTitle;
        private string _placeHolder;
        private string _addTitle;
        private int _maxCardLength;
        private string _amount;
        private Func<int, Task> _applyRewards;
        private IMvxAsyncCommand _applyCommand;
        private bool _applyButtonEnabled;
        private int _maxAmount;
        private ButtonStyle _applyButtonStyle = ButtonStyle.Secondary;

        public string EntryTitle
        {
            get => _entryTitle;
            set => SetProperty(ref _entryTitle, value);
        }


        public string PlaceHolder
        {
            get => _placeHolder;
            set => SetProperty(ref _placeHolder, value);
        }

        public string AddTitle
        {
            get => _addTitle;
            set => SetProperty(ref _addTitle, value);
        }

        public int MaxCardLength
        {
            get => _maxCardLength;
            set => SetProperty(ref _maxCardLength, value);
        }

        public string Amount
        {
            get => _amount;
            set
            {
                SetProperty(ref _amount, value);
                // Re-queries AmountIsValid, which may itself write Amount back. Each such write
                // raises this notification again.
                ApplyRewardsCommand.RaiseCanExecuteChanged();
            }
        }

        public ButtonStyle ApplyButtonStyle
        {
            get => _applyButtonStyle;
            set => SetProperty(ref _applyButtonStyle, value);
        }
        public IMvxAsyncCommand ApplyRewardsCommand => _applyCommand ?? (_applyCommand = new MvxAsyncCommand(DoApplyAmount, AmountIsValid));

        public bool ApplyButtonEnabled
        {
            get => _applyButtonEnabled;
            set => SetProperty(ref _applyButtonEnabled, value);
        }


        public ApplyRewardsCellViewModel(Func<int, Task> applyRewards, int maxAmount, int maxCardLength = 0)
        {
            AddTitle = Strings.Redeem;
            PlaceHolder = "$0.00";
            _applyRewards = applyRewards;
            EntryTitle = Strings.RedeemPerksRewards.ToUpper();
            _maxAmount = maxAmount;
            _maxCardLength = maxCardLength;
        }



        private async Task DoApplyAmount()
        {
            var amount = 0;

            // Only whole numbers parse. For example, "12.50" or "$5" fails, and the entry is
            // cleared instead of being redeemed.
            var success = int.TryParse(Amount, out amount);

            if (success)
            {
                await _applyRewards.Invoke(amount);
            }
            else
            {
                Amount = null;
            }
        }

        private bool AmountIsValid()
        {
            // An empty entry disables the command.
            if (string.IsNullOrEmpty(Amount))
            {
                return false;
            }
            
            var success = int.TryParse(Amount, out var amount);

            // Non-integer text is cleared, and the command stays disabled.
            if (!success)
            {
                Amount = null;
                return false;
            }

            // Caps the entry. With maxAmount 25, typing "40" rewrites Amount to "25" and the
            // command stays enabled, so the callback then receives 25.
            if (amount > _maxAmount)
            {
                Amount = _maxAmount.ToString();
            }
            
            ApplyButtonEnabled = true;
            return ApplyButtonEnabled;
        }
    }
}
