/*
 * Shows the customer's available reward amount as a dollar figure. When
 * ShowRewardInfoDialogCommand runs, it opens an info dialog through a callback supplied by the
 * checkout screen. The command is created on first read.
 */
using System.Threading.Tasks;
using Ralmevik.Core.Tools;
using MvvmCross.Commands;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class CheckoutAvailableRewardsCellViewModel : BaseCellViewModel
    {
        public string RedeemRewards => Strings.AvailablePerksRewards;

        string _rewardDollars;

        public string RewardDollars
        {
            get => _rewardDollars;
            set => SetProperty(ref _rewardDollars, value);
        }

        IMvxAsyncCommand _showRewardInfoDilogCommand;

        readonly System.Func<Task> _showRewardDialog;

        public IMvxAsyncCommand ShowRewardInfoDialogCommand
        {
            get => _showRewardInfoDilogCommand ?? (_showRewardInfoDilogCommand = new MvxAsyncCommand(ShowRewardInfoDilogAsync));
        }

        public CheckoutAvailableRewardsCellViewModel(int availablePerks, System.Func<Task> showRewardDialog)
        {
            // The int is shown without decimals, so 25 becomes "$25".
            RewardDollars = string.Format("${0}", availablePerks);
            _showRewardDialog = showRewardDialog;
        }

        Task ShowRewardInfoDilogAsync()
        {
            return _showRewardDialog.Invoke();
        }

    }
}
