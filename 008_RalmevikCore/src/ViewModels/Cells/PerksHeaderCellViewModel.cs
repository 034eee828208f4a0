/*
 * Builds the perks account header from a loyalty response: name, email, dollar balance and
 * progress text, plus commands to log out and open the perks page. The page command asks the
 * fingerprint plugin whether biometrics are available. It then routes either straight to the perks
 * page or to a passcode screen first. A null rewards object gives null text or a zero balance in
 * the fields set directly here; the progress line depends on LoyaltyHelper.
 */
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Routing;
using Ralmevik.Core.ViewModels.Dialog;
using Ralmevik.DTO;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Plugin.Fingerprint;
using System;
using System.Threading.Tasks;
using Customer = Ralmevik.DTO.Salesforce.Customer;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class PerksHeaderCellViewModel : BaseCellViewModel
    {
        private Func<Task> _logout;
        private LoyaltyResponse _loyaltyResponse;
        private string _name;
        private string _email;
        private IMvxAsyncCommand _logoutCommand;
        private string _availableRewards;
        private string _pointsToNextPerk;
        private string _pointsToNextPerkTitle;
        private string _currentNextInfo;
        private readonly Lazy<RewardInfoDialogViewModel> _infoDialogViewModelLazy;
        private readonly IMvxNavigationService _navigationService;
        private readonly IAnalyticsService _analyticsService;
        private IMvxAsyncCommand _goToPerksPageCommand;

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }
        public string Email
        {
            get => _email;
            set => SetProperty(ref _email, value);
        }
        public IMvxAsyncCommand LogoutCommand { get; }
        public string PerksDollarsTitle { get; }
        public string PerksDollarsSubtitle { get; }
        public string AvailableBalanceTitle { get; }
        public string Logout { get; }
        public string AvailableRewards
        {
            get => _availableRewards;
            set => SetProperty(ref _availableRewards, value);
        }
        public string PointsToNextPerk
        {
            get => _pointsToNextPerk;
            set => SetProperty(ref _pointsToNextPerk, value);
        }

        public string PointsToNextPerkTitle
        {
            get => _pointsToNextPerkTitle;
            set => SetProperty(ref _pointsToNextPerkTitle, value);
        }

        public string CurrentNextInfo
        {
            get => _currentNextInfo;
            set => SetProperty(ref _currentNextInfo, value);
        }
        public IMvxAsyncCommand GoToPerksPageCommand { get; }
        public string ViewPerksRewardsHistoryText { get; }

        public PerksHeaderCellViewModel(IMvxNavigationService navigationService, IAnalyticsService analyticsService, LoyaltyResponse rewards, Customer customer, Func<Task> logout)
        {
            // Holds the name of the method behind the logout delegate, or null when none is given.
            // The command below invokes the delegate itself.
            Logout = logout?.Method.Name;
            PerksDollarsTitle = StringLiterals.PerkScreen.PERKS_DOLLARS_TITLE;
            PerksDollarsSubtitle = StringLiterals.PerkScreen.PERKS_DOLLARS_SUBTITLE;
            AvailableBalanceTitle = StringLiterals.PerkScreen.AVAILABLE_BALANCE_TITLE;
            GoToPerksPageCommand = new MvxAsyncCommand(async () =>
            {
                // Reports whether fingerprint authentication can be used on this device, which
                // decides the route below.
                var con = await CrossFingerprint.Current.IsAvailableAsync();

                if (con)
                {
                    await navigationService.Navigate(typeof(PerksPageViewModel));
                }
                else
                {
                    // The passcode screen receives a fresh TaskCompletionSource as its navigation
                    // parameter.
                    var page = await navigationService.Navigate<PerkHistoryPasscodeViewModel>(new TaskCompletionSource<object>(), PresentationPage.Navigation);
                }
            });
            // Null rewards or a null name gives null.
            Name = rewards?.Name?.ToUpper();
            Email = rewards?.Email;
            // For example, 12.5 becomes "$12.50", and null rewards give "$0.00".
            AvailableRewards = $"${(rewards?.AvailableDollars ?? 0):F2}";
            // Null when rewards is null; otherwise the points value as text.
            PointsToNextPerk = rewards?.PointsToNextDollar.ToString();
            // Produces text such as "40 of 100" when the helpers return 40 and 100.
            CurrentNextInfo = $"{LoyaltyHelper.GetResultsFromCurrentPoints(rewards)} of {LoyaltyHelper.GetNextPointMax(rewards)}";
            LogoutCommand = LogoutCommand = new MvxAsyncCommand(async () =>
            {
                // Without a logout delegate the command finishes without doing anything.
                if (logout == null)
                    return;

                await logout();
            });
        }

    }
}
