/*
 * Builds the account header cell from a loyalty response and the customer: reward count, progress,
 * name, localized labels and a set of visibility flags chosen by the response's segment level. The
 * constructor fills everything once. Inside this class, UseMyPerkCommandCommand is the one place
 * that refreshes the header. It does so only after a dialog and a details page both return true,
 * by fetching a new loyalty response and rewriting the same fields. ViewHistoryCommand only
 * navigates. Gradient colours come from the session cache's segment level rather than from the
 * response, and both paths recompute them at their end.
 */
using System;
using System.Drawing;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels.Dialog;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Ralmevik.Core.Tools.Constants;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class AccountDetailHeaderCellViewModel : BaseCellViewModel
    {
        /// <summary>
        /// Supplies the pending perk code, the popup text, fresh loyalty data and the cached
        /// segment level that the gradient uses.
        /// </summary>
        private readonly ISessionProvider _sessionProvider;
        private string _availableRewards;
        private string _expirationInformation;
        private string _currentNextInfo;
        private Color _gradientColorStart;
        private Color _gradientColorEnd;
        private float _progressValue;
        private string _progressText;
        private string _name;
        private string _rewardsBalance;
        private string _viewPerkAccount;
        private string _UseMyPerk;
        private bool _expirationInfoVisibility;
        private bool _rewardVisibility;
        private bool _cTAVisibility;
        private bool _currentNextInfoVisibility;
        private readonly Lazy<UseMyPerkAccountDialogViewModel> _useMyPerksAccount;
        private readonly IMvxNavigationService _navigationService;
        private readonly IAnalyticsService _analyticsService;
        private IMvxAsyncCommand _viewHistoryCommand;
        private IMvxAsyncCommand _useMyPerkCommand;
        /// <summary>
        /// The response the header was last filled from. The use-perk command copies its
        /// DefaultOffer, and a successful refresh replaces it, so a later tap copies the newer
        /// offer.
        /// </summary>
        private DTO.LoyaltyResponse _perksInfo;
        /// <summary>
        /// Set only in the constructor. For "reward" and "start" this and viewMyPerkEnable keep
        /// their defaults (the enum's default value and false), and UseMyPerk stays null; the
        /// refresh path never changes them.
        /// </summary>
        public ButtonStyle viewMyPerkButtonStyle { get; }
        public bool viewMyPerkEnable { get; }
        public string AvailableRewards { get => _availableRewards; set => RaiseAndSetIfChanged(ref _availableRewards, value); }
        public string ExpirationInformation { get => _expirationInformation; set => RaiseAndSetIfChanged(ref _expirationInformation, value); }
        public string CurrentNextInfo { get => _currentNextInfo; set => RaiseAndSetIfChanged(ref _currentNextInfo, value); }
        public Color GradientColorStart { get => _gradientColorStart; set => RaiseAndSetIfChanged(ref _gradientColorStart, value); }
        public Color GradientColorEnd { get => _gradientColorEnd; set => RaiseAndSetIfChanged(ref _gradientColorEnd, value); }
        public float ProgressValue { get => _progressValue; set => RaiseAndSetIfChanged(ref _progressValue, value); }
        public string ProgressText { get => _progressText; set => RaiseAndSetIfChanged(ref _progressText, value); }
        public string Name { get => _name; set => RaiseAndSetIfChanged(ref _name, value); }
        public string RewardsBalance { get => _rewardsBalance; set => RaiseAndSetIfChanged(ref _rewardsBalance, value); }
        public string ViewPerkAccount { get => _viewPerkAccount; set => RaiseAndSetIfChanged(ref _viewPerkAccount, value); }
        public string UseMyPerk { get => _UseMyPerk; set => RaiseAndSetIfChanged(ref _UseMyPerk, value); }
        public bool ExpirationInformationVisibility { get => _expirationInfoVisibility; set => RaiseAndSetIfChanged(ref _expirationInfoVisibility, value); }
        public bool RewardVisibility { get => _rewardVisibility; set => RaiseAndSetIfChanged(ref _rewardVisibility, value); }
        public bool CTAVisibility { get => _cTAVisibility; set => RaiseAndSetIfChanged(ref _cTAVisibility, value); }
        public bool CurrentNextInfoVisibility { get => _currentNextInfoVisibility; set => RaiseAndSetIfChanged(ref _currentNextInfoVisibility, value); }
        /// <summary>
        /// Created on first read and reused. It can run only while the localized history text is
        /// non-empty, so a missing translation disables it; running it opens the perks account page
        /// on its History view.
        /// </summary>
        public IMvxAsyncCommand ViewHistoryCommand => _viewHistoryCommand ?? (_viewHistoryCommand = new MvxAsyncCommand(
                                                           async () => await _navigationService.Navigate<PerksAccountPageViewModel, MyPerksNavigationTypeEnum?>(MyPerksNavigationTypeEnum.History)
                                                           , () => ViewPerksRewardsHistoryText != null && ViewPerksRewardsHistoryText.Length > 0));
        public IMvxAsyncCommand UseMyPerkCommandCommand
        {
            get
            {
                if (_useMyPerkCommand == null)
                {
                    _useMyPerkCommand = new MvxAsyncCommand(async () =>
                    {
                        // The dialog receives the session's pending code and returns whether to go
                        // on; false ends the command with nothing changed.
                        bool shouldContinue = await _navigationService.Navigate<UseMyPerkAccountDialogViewModel, bool, bool>(_sessionProvider.SessionCustomer.PendingCode);

                        if (shouldContinue)
                        {
                            // The popup title and message replace the offer's Title and
                            // subHeadline below.
                            var (title, messgage) = await _sessionProvider.GetUseOfferPopupMessage();

                            // A field-by-field copy of the default offer with Title and
                            // subHeadline replaced by the popup text, so the details page shows
                            // that text while the stored DefaultOffer stays as it was.
                            // DefaultOffer must be non-null here, and a field added to PerksOffers
                            // is carried over only if it is listed.
                            DTO.PerksOffers perksOffers = new DTO.PerksOffers
                            {
                                badge = _perksInfo.DefaultOffer.badge,
                                description = _perksInfo.DefaultOffer.description,
                                headline = _perksInfo.DefaultOffer.headline,
                                id = _perksInfo.DefaultOffer.id,
                                image = _perksInfo.DefaultOffer.image,
                                promoCode = _perksInfo.DefaultOffer.promoCode,
                                published_date_time_text = _perksInfo.DefaultOffer.published_date_time_text,
                                distance = _perksInfo.DefaultOffer.distance,
                                inCartOffer = _perksInfo.DefaultOffer.inCartOffer,
                                limitations = _perksInfo.DefaultOffer.limitations,
                                location = _perksInfo.DefaultOffer.location,
                                offerId = _perksInfo.DefaultOffer.offerId,
                                published_date_time = _perksInfo.DefaultOffer.published_date_time,
                                requiresPreauthorization = _perksInfo.DefaultOffer.requiresPreauthorization,
                                isGroupOffer = _perksInfo.DefaultOffer.isGroupOffer,
                                GroupId = _perksInfo.DefaultOffer.GroupId,
                                Title = title,
                                subHeadline = messgage,
                                redemptionMethodCode= _perksInfo.DefaultOffer.redemptionMethodCode,
                                redemptionMethodName=_perksInfo.DefaultOffer.redemptionMethodName,
                                expirationDate= _perksInfo.DefaultOffer.expirationDate,
                                isActive=_perksInfo.DefaultOffer.isActive,
                                isSelected=_perksInfo.DefaultOffer.isSelected
                            };

                            // Only a true result from the details page clears the pending code and
                            // refreshes; any other result leaves the header as it was.
                            if (await _navigationService.Navigate<MarketingDetailsPageViewModel, DTO.PerksOffers, bool>(perksOffers))
                            {
                                await _sessionProvider.SetPerksPendingCode(string.Empty);

                                var response = await _sessionProvider.GetLoyaltyInfoAsync();

                                // A null response leaves every field, including _perksInfo,
                                // unchanged.
                                if (response != null)
                                {
                                    _perksInfo = response;

                                    // A balance of 1 gives "1 Reward"; 0 or 3 give "0 Rewards" and
                                    // "3 Rewards".
                                    AvailableRewards = $"{response.Balance} Reward{(response.Balance == 1 ? string.Empty : "s")}";
                                    CurrentNextInfo = response.CurrentNextInfo.Value;
                                    ExpirationInformation = response.ExpirationMonth;

                                    ProgressText = response.ProgressText.Value;
                                    // Scaled by 100, so a progress value of 0.4 becomes 40.
                                    ProgressValue = (float)response.ProgressValue.Value * 100;

                                    // Unlike the constructor, this branch shows the expiration
                                    // line only when the new text is non-blank; the field was set
                                    // just above. There is no "start" case here: that level falls
                                    // into the last branch, which sets the same flags. The button
                                    // style, its enable flag and UseMyPerk are not touched here.
                                    if (response.rewardSegmentLevel.ToLowerInvariant() == "reward")
                                    {
                                        RewardVisibility = true;
                                        CTAVisibility = false;
                                        ExpirationInformationVisibility = string.IsNullOrWhiteSpace(_expirationInformation) ? false : true;
                                        CurrentNextInfoVisibility = false;
                                    }
                                    else if (response.rewardSegmentLevel.ToLowerInvariant() == "perk")
                                    {
                                        RewardVisibility = false;
                                        CTAVisibility = true;
                                        ExpirationInformationVisibility = false;
                                        CurrentNextInfoVisibility = true;
                                    }
                                    else
                                    {
                                        RewardVisibility = false;
                                        CTAVisibility = true;
                                        ExpirationInformationVisibility = false;
                                        CurrentNextInfoVisibility = true;
                                    }

                                    // Reads the session cache, not response.rewardSegmentLevel, so
                                    // the colours follow whatever level the cache holds after the
                                    // refresh.
                                    ConfigureGradientColors();
                                }
                            }
                        }

                    });
                }

                return _useMyPerkCommand;
            }

        }

        public string ViewPerksRewardsHistoryText
        {
            get => GetLanguageForSelectedKey("text_Shop_AccountDetailHeader_PerksRewardsHistory");
        }

        /// <summary>
        /// perksInfo and customer must be non-null, as must perksInfo.CurrentNextInfo,
        /// ProgressText, ProgressValue and rewardSegmentLevel, since each is dereferenced directly.
        /// </summary>
        public AccountDetailHeaderCellViewModel(ISessionProvider sessionProvider, IMvxNavigationService navigationService, IAnalyticsService analyticsService, DTO.LoyaltyResponse perksInfo, Customer customer)
        {

            _sessionProvider = sessionProvider;
            _navigationService = navigationService;
            _analyticsService = analyticsService;
            _perksInfo = perksInfo;

            AvailableRewards = $"{perksInfo.Balance} Reward{(perksInfo.Balance == 1 ? string.Empty : "s")}";
            CurrentNextInfo = perksInfo.CurrentNextInfo.Value;
            ExpirationInformation = perksInfo.ExpirationMonth;

            // A null part concatenates as empty, so a customer with only a first name gets that
            // name followed by a trailing space.
            Name = customer.FirstName + " " + customer.LastName;
            RewardsBalance = GetLanguageForSelectedKey("text_Shop_AccountDetailHeader_RewardsBalance");
            ViewPerkAccount = GetLanguageForSelectedKey("text_Shop_AccountDetailHeader_ViewPerksRewards");

            // Configure Progress Bar
            ProgressText = perksInfo.ProgressText.Value;
            ProgressValue = (float)perksInfo.ProgressValue.Value * 100;

            // The level is compared case-insensitively, so "Reward" and "REWARD" match. "reward"
            // shows the rewards and expiration lines and hides the call-to-action and current/next
            // text; "start", "perk" and any other value show the opposite set. "perk" and unknown
            // levels also get the bordered button style and the use-perk text, but only "perk"
            // enables the button.
            if (perksInfo.rewardSegmentLevel.ToLowerInvariant() == "reward")
            {
                RewardVisibility = true;
                CTAVisibility = false;
                ExpirationInformationVisibility = true;
                CurrentNextInfoVisibility = false;
            }
            else if (perksInfo.rewardSegmentLevel.ToLowerInvariant() == "start")
            {
                RewardVisibility = false;
                CTAVisibility = true;
                ExpirationInformationVisibility = false;
                CurrentNextInfoVisibility = true;
            }
            else if (perksInfo.rewardSegmentLevel.ToLowerInvariant() == "perk")
            {
                RewardVisibility = false;
                CTAVisibility = true;
                ExpirationInformationVisibility = false;
                CurrentNextInfoVisibility = true;
                viewMyPerkButtonStyle = ButtonStyle.TertiaryButtonBordered;
                UseMyPerk = GetLanguageForSelectedKey("text_Shop_AccountDetailHeader_UseMyPerk");
                viewMyPerkEnable = true;
            } 
            else
            {
                RewardVisibility = false;
                CTAVisibility = true;
                ExpirationInformationVisibility = false;
                CurrentNextInfoVisibility = true;
                viewMyPerkButtonStyle = ButtonStyle.TertiaryButtonBordered;
                UseMyPerk = GetLanguageForSelectedKey("text_Shop_AccountDetailHeader_UseMyPerk");
                viewMyPerkEnable = false;
            }

            // Configure Gradient Colors

            ConfigureGradientColors();
        }


        /// <summary>
        /// Picks the first colour pair when the session cache's current segment level is "perk" in
        /// any case, otherwise the second; both ends use the same test, so they change together.
        /// </summary>
        private void ConfigureGradientColors()
        {
            GradientColorStart = _sessionProvider.SessionCache.CurrentSegmentLevel.ToLowerInvariant() == "perk" ? "#0947B1".ToColor() : "#001D46".ToColor();
            GradientColorEnd = _sessionProvider.SessionCache.CurrentSegmentLevel.ToLowerInvariant() == "perk" ? "#002051".ToColor() : "#001128".ToColor();
        }
    }
}
