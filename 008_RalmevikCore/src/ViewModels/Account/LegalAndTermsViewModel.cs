/*
 * Builds the legal and terms list screen: a banner, six link cards and a final debug-info cell.
 * Every card's action goes through TrackAndOpenWebView, which records a click event, adds campaign
 * parameters to the page address and opens it, either inside the app or, for the website card,
 * outside it. Initialize builds the list after the base initialization has run. The debug cell
 * joins the app version and build, the configured backend base URLs and the notification channel
 * id. The channel id stays empty if reading it throws.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Services;
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Constants;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;

namespace Ralmevik.Core.ViewModels.Account
{
    public class LegalAndTermsViewModel : BaseListViewModel
    {
        private IconCardCellViewModel _checkOutWebsiteCellViewModel;
        private IconCardCellViewModel _returnPolicyCellViewModel;
        private IconCardCellViewModel _privacyAndSecurityPolicyCellViewModel;
        private IconCardCellViewModel _appTermsAndConditionsViewModel;
        private IconCardCellViewModel _rewardsTermsAndConditionsViewModel;
        private IconCardCellViewModel _supplyChainActViewModel;
        /// <summary>
        /// Used here only to read the notification channel id shown in the debug cell.
        /// </summary>
        private readonly INotificationService _notificationService;

        /// <summary>
        /// Pull-to-refresh is off, so the list is built only by Initialize.
        /// </summary>
        public override bool SupportPullRefresh => false;

        public LegalAndTermsViewModel(IAggregatedServices services, INotificationService notificationService) : base(services)
        {
            ViewTitle = Strings.Legal_and_Terms;
            TableBackgroundColor = Colors.LightGrayBackgroundColor;
            _notificationService = notificationService;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // Each card gets an empty second string and the same diagonal-arrow icon. Its action
            // returns the Task from TrackAndOpenWebView rather than awaiting it inside the lambda.
            _returnPolicyCellViewModel = new IconCardCellViewModel(Strings.Return_Policy, "", "ic_arrow_diagonal_up_right",
                () =>
                {
                    return TrackAndOpenWebView("http://www.poolsupply.example/app-ourreturnpolicy.htm",
                        AnalyticsHelper.ReturnPolicyEvent, "Contact_Return_Policy", "Return_Policy");
                });

            _privacyAndSecurityPolicyCellViewModel = new IconCardCellViewModel(Strings.Privacy_and_Security_Policies, "", "ic_arrow_diagonal_up_right",
                () =>
                {
                    return TrackAndOpenWebView("http://www.poolsupply.example/app-privacyandsecuritypolicies.htm",
                        AnalyticsHelper.PrivacyPolicyEvent, "Contact_Privacy_Security_Policies", "Privacy_Security_Policies");
                });

            _appTermsAndConditionsViewModel = new IconCardCellViewModel(Strings.App_Terms_Conditions, "", "ic_arrow_diagonal_up_right",
                () =>
                {
                    return TrackAndOpenWebView("http://www.poolsupply.example/app-mobile-terms.htm",
                        AnalyticsHelper.TermsConditionsEvent, "Contact_App_Terms_Conditions", "App_Terms_Conditions");
                });

            _rewardsTermsAndConditionsViewModel = new IconCardCellViewModel(Strings.Pool_Perks_Rewards_Terms_and_Conditions, "", "ic_arrow_diagonal_up_right",
                () =>
                {
                    return TrackAndOpenWebView("http://www.poolsupply.example/app-terms.htm",
                        AnalyticsHelper.RewardsTermsEvent, "Contact_Rewards_Terms_Conditions", "Rewards_Terms_Conditions");
                });

            _supplyChainActViewModel = new IconCardCellViewModel(Strings.CA_Transp__In_Supply_Chain_Act, "", "ic_arrow_diagonal_up_right",
                () =>
                {
                    return TrackAndOpenWebView("http://www.poolsupply.example/app-ca-supply-chain.htm",
                        AnalyticsHelper.SupplyChainActEvent, "Contact_CA_Tranps_Supply_Chain", "CA_Tranps_Supply_Chain");
                });

            // Passes inApp as false, so this card alone opens through OpenUrlAsync instead of the
            // in-app viewer used by the other five.
            _checkOutWebsiteCellViewModel = new IconCardCellViewModel(Strings.Check_Out_Website, "", "ic_arrow_diagonal_up_right",
                () =>
                {
                    return TrackAndOpenWebView("https://poolsupply.example/", AnalyticsHelper.CheckOutWebsite,
                        "Contact_Check_out_our_website", "Check_out_our_website", false);
                });

            // Collection order is display order: banner, five policy cards, then the website card.
            // The debug cell is appended after them below.
            var items = new MvvmCross.ViewModels.MvxObservableCollection<BaseCellViewModel>(new List<BaseCellViewModel>()
            {
                new PageBannerViewModel("ic_customercare"),

                _returnPolicyCellViewModel,
                _privacyAndSecurityPolicyCellViewModel,
                _appTermsAndConditionsViewModel,
                _rewardsTermsAndConditionsViewModel,
                _supplyChainActViewModel,
                _checkOutWebsiteCellViewModel,
            });

            // For example, version "3.2.0" and build "145" give "3.2.0 (145)". The next statement
            // adds " Production" and two further lines holding the configured base URLs.
            var environment = DeviceInfoHelper.ApplicationVersion +
                              " (" + DeviceInfoHelper.ApplicationBuildNumber +  ")";

            environment = $"{environment} Production" +
                               $"{System.Environment.NewLine} Boomi: {AppConfig.Environment.BaseBoomiUrl}" +
                               $"{System.Environment.NewLine}SF: {AppConfig.Environment.BaseSalesforceUrl}";

            // Starts empty so the debug cell is still added when the notification service throws.
            // The exception is logged and not rethrown.
            var channelId = string.Empty;

            try
            {
                channelId = _notificationService.GetNotificationChannelId();
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
            }

            items.Add(new DebugInfoCellViewModel($"{Strings.App_Version}: {environment}", channelId));

            // Assigned only after the debug cell is added, so the view receives the complete list
            // in one assignment.
            ListItems = items;
        }

        /// <summary>
        /// Records a "Click" event with analyticsTag before opening. The campaign name and content
        /// are passed into the UTM helper with an empty third argument. inApp, true by default,
        /// chooses OpenUrlInAppAsync; false chooses OpenUrlAsync. The open call's Task is returned
        /// to the caller unawaited.
        /// </summary>
        private Task TrackAndOpenWebView(string url, string analyticsTag, string campaignName, string campaignContent, bool inApp = true)
        {
            TrackEvent("Click", analyticsTag);

            var urlToOpen = AnalyticsServiceBase.AppendUTMParameterToUrl(url, campaignName, string.Empty, campaignContent);

            if (inApp)
            {
                return OpenUrlHelper.OpenUrlInAppAsync(urlToOpen);
            }

            return OpenUrlHelper.OpenUrlAsync(urlToOpen);
        }
    }
}
