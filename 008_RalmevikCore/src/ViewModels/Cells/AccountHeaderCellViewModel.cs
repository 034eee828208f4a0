/*
 * Builds the rewards header cell for the account screen. The constructor turns a RewardsSummary
 * and a Customer into display strings, colours and a progress fraction, each set through
 * SetProperty so bound views update. The cell has two commands, each created on first access.
 * InfoCommand records an analytics click and then shows a reward info dialog through a
 * presentation hint. ViewHistoryCommand navigates to the perks transaction history list.
 */
using System.Drawing;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.ViewModels.Dialog;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using System;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.Routing.Presentation;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.DTO;
using Ralmevik.DTO.Salesforce;
using Customer = Ralmevik.DTO.Salesforce.Customer;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class AccountHeaderCellViewModel : BaseCellViewModel
    {
        private string _availableRewards;
        private string _expirationInformation;
        private string _currentNextInfo;
        private Color _gradientColorStart;
        private Color _gradientColorEnd;
        private float _progressValue;
        private string _progressText;
        private string _name;
        /// <summary>
        /// The dialog view model is built only when the info command first runs, and later taps
        /// show that same instance.
        /// </summary>
        private readonly Lazy<RewardInfoDialogViewModel> _infoDialogViewModelLazy;
        private readonly IMvxNavigationService _navigationService;
        private readonly IAnalyticsService _analyticsService;

        public string AvailableRewards
        {
            get => _availableRewards;
            set => SetProperty(ref _availableRewards, value);
        }

        public string ExpirationInformation
        {
            get => _expirationInformation;
            set => SetProperty(ref _expirationInformation, value);
        }

        public string CurrentNextInfo
        {
            get => _currentNextInfo;
            set => SetProperty(ref _currentNextInfo, value);
        }


        public Color GradientColorStart
        {
            get => _gradientColorStart;
            set => SetProperty(ref _gradientColorStart, value);
        }

        public Color GradientColorEnd
        {
            get => _gradientColorEnd;
            set => SetProperty(ref _gradientColorEnd, value);
        }

        public float ProgressValue
        {
            get => _progressValue;
            set => SetProperty(ref _progressValue, value);
        }

        public string ProgressText
        {
            get => _progressText;
            set => SetProperty(ref _progressText, value);
        }

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        private IMvxAsyncCommand _infoCommand;
        public IMvxAsyncCommand InfoCommand =>
            _infoCommand ?? (
            _infoCommand = new MvxAsyncCommand(OnSelected));

        private IMvxAsyncCommand _viewHistoryCommand;
        public IMvxAsyncCommand ViewHistoryCommand =>
            _viewHistoryCommand ?? (
            _viewHistoryCommand = new MvxAsyncCommand(DoViewHistory));

        public string ViewPerksRewardsHistoryText => Strings.ViewPerksRewardsHistory;

        public AccountHeaderCellViewModel(IMvxNavigationService navigationService,
            IAnalyticsService analyticsService,
            RewardsSummary rewards,
            Customer customer)
        {
            _navigationService = navigationService;
            _analyticsService = analyticsService;
            _infoDialogViewModelLazy = new Lazy<RewardInfoDialogViewModel>(() => new RewardInfoDialogViewModel(_navigationService));

            // The dollar sign before the interpolation hole is literal text, so a PoolPerksTotal
            // of 12.5 shows the AvailablePerksRewards string followed by " $12.5".
            AvailableRewards = $"{Strings.AvailablePerksRewards} ${rewards.PoolPerksTotal}";

            // When there is no expiry date the text is empty. Otherwise the date is formatted with
            // the current culture's short date pattern.
            ExpirationInformation = rewards.NearPerksExpirationDate.HasValue
                ? Strings.YouHaveRewardsExpiring + " " + rewards.NearPerksExpirationDate.Value.ToShortDateString()
                : string.Empty;

            GradientColorStart = Colors.White;
            GradientColorEnd = Colors.White;

            Name = Strings.Hi + ", " + customer.FirstName + " " + customer.LastName;

            UpdateRewardProgress(rewards.CurrentRewardPoints, rewards.PointsToNextGoal);
        }

        private void UpdateRewardProgress(int currentRewardPoints, int pointsToNextGoal)
        {
            // The denominator is the literal 20 and is not derived from pointsToNextGoal, so 5
            // current points always display as "5/20".
            ProgressText = $"{currentRewardPoints}/{20}";

            // This guards the division when both counts are zero. For example, 5 current points
            // and 15 to go give 5 / 20 = 0.25.
            if (currentRewardPoints + pointsToNextGoal == 0)
            {
                ProgressValue = 0;
            }
            else
            {
                // The cast to float comes before the division. Integer division would truncate
                // every fraction below the goal to 0.
                ProgressValue = (float)currentRewardPoints / (currentRewardPoints + pointsToNextGoal);
            }

            // pointsToNextGoal fills the first placeholder of the localized PointsInfo format
            // string.
            CurrentNextInfo = string.Format(Strings.PointsInfo, pointsToNextGoal);
        }

        private Task OnSelected()
        {
            // The click is tracked before the dialog presentation is requested, so it is recorded
            // even if showing the dialog fails.
            _analyticsService.TrackEvent("Click", AnalyticsHelper.RewardInfoEvent);

            return _navigationService.ChangePresentation(
                new ShowDialogPresentationHint(_infoDialogViewModelLazy.Value));
        }

        private Task DoViewHistory()
        {
            return _navigationService.Navigate<PerksTransactionHistoryListViewModel>();
        }
    }
}
