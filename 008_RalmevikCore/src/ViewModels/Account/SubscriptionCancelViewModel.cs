/*
 * Runs the cancel-subscription screen for the subscription passed to Prepare. InitViewAsync sets
 * the titles and styles and calls Setup. Setup loads the subscription and customer, checks whether
 * the subscription counts as ABH, stores the id from the perks service and builds a header plus a
 * cancel cell holding the reason entry. DoActionAsync calls UpdateAutoship, which cancels through
 * SubscriptionApiManager, creates the follow-up task, credits perks when the ABH flag is set and
 * pushes an event. Only its true result closes the screen with true, while DoCancelAsync closes
 * with false.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Acr.UserDialogs;
using DotNetABHApi;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO;
using Ralmevik.DTO.Salesforce;
using MonkeyCache;

namespace Ralmevik.Core.ViewModels.Account
{
    public class SubscriptionCancelViewModel : BaseSubscriptionActionViewModel<SorSubscription, bool>
    {
        private SorSubscription _sorSubscription;
        private EntryCellViewModel entryCellViewModel;
        /// <summary>
        /// Written through isAbhSubscription in CheckAbhActive and read in CancelAbhSubscription;
        /// it stays false until Setup reaches that check.
        /// </summary>
        private bool _isAbhSubscription;

        private bool isAbhSubscription
        {
            set => _isAbhSubscription = value;
        }
        
        public SubscriptionCancelViewModel(IAggregatedServices services, Interfaces.ISubscriptionService subscriptionService, SAL.Salesforce.ICustomerClient customerClient) : base(services, subscriptionService)
        {
            ApiManager = new SubscriptionApiManager(subscriptionService, customerClient, Logger);
        }

        private SubscriptionApiManager ApiManager { get; }

        /// <summary>
        /// The customer's id at the perks service, to credit the cancellation points to.
        /// </summary>
        private string BeautyHubId { get; set; }

        public override async Task InitViewAsync()
        {
            Title = RalmevikConstantStrings.CancelSubscription;
            ActionTitle = RalmevikConstantStrings.CancelSubscription;
            CancelTitle = RalmevikConstantStrings.Cancel;
            ActionStyle = Tools.Enums.ButtonStyle.Primary;
            CancelStyle = Tools.Enums.ButtonStyle.Secondary;
            ReasonViewVisibility = true;
            await Setup();
        }

        /// <summary>
        /// On a false result the screen stays open.
        /// </summary>
        public override async Task DoActionAsync()
        {
            if (await UpdateAutoship())
            {
                await _navigationService.Close(this, true);
            }
        }

        public override Task DoCancelAsync() => _navigationService.Close(this, false);

        /// <summary>
        /// Setup, UpdateAutoship and CheckAbhActive all read this subscription, so Prepare has to
        /// run before InitViewAsync.
        /// </summary>
        public override void Prepare(SorSubscription parameter)
        {
            _sorSubscription = parameter;
        }

        public async Task<bool> Setup()
        {
            try
            {
                // Any exception in these steps is logged and makes Setup return false, leaving
                // ListItems unchanged; if it fails before the reason entry is created,
                // entryCellViewModel stays null.
                var subscription = await ApiManager.GetSubscriptionDetails(_sorSubscription).WithBusyIndicator(this);
                var customer = await ApiManager.FindCustomerById(AppSettings.UserId).WithBusyIndicator(this);
                // Sets the ABH flag before the perks id is read; both are needed later by
                // CancelAbhSubscription.
                await CheckAbhActive();
                var adh = await AdhApiClient.GetCurrentCustomerDeclinePerkPoints();
                BeautyHubId = adh.ActiveDirectoryUserId;

                var subsId = subscription.SubscriptionId;
                var deliveryAddress = subscription.ShippingAddress?.Address1;
                entryCellViewModel = new EntryCellViewModel(RalmevikConstantStrings.CancelReason, RalmevikConstantStrings.CancelReasonHint, true);

                var items = new List<BaseCellViewModel>()
            {
                new EmptyCellViewModel(" ", HeaderHeight: 74, BackGroundColor: AppColors.DashboardBackgroundViewColor) {
                    Title = AppText.thinkingOf,
                    Subtitle = AppText.wedLoveYouToStay,
                    TitleFont = AppFonts.SofiaProBold(28),
                    SubtitleColor = AppColors.subtitleColor,
                    SubtitleLineBreakMode = LineBreakMode.WordWrap
                },
                new SubscriptionCancelViewCell(entryCellViewModel)
                {
                    SubscriptionId = subsId,
                    DelieveryAddres = deliveryAddress
                }
            };

                ListItems = items.ToObservableCollection();
                return true;
            }
            catch (Exception ex)
            {
                await Utils.LogErrorAndReportToBugsnag(ex);
                return false;
            }
        }

        public async Task<bool> UpdateAutoship()
        {
            try
            {
                // Subscription and customer are fetched again here, without the busy indicator.
                var subscription = await ApiManager.GetSubscriptionDetails(_sorSubscription);
                var customer = await ApiManager.FindCustomerById(AppSettings.UserId);
                // The reason comes from the entry Setup put on the screen.
                var reason = entryCellViewModel.Value;
                if (subscription is not null) {
                    var subs = await ApiManager.CancelSubscription(subscription, reason);
                    // The follow-up task, perks credit and event push run only after a successful
                    // cancel, in that order.
                    if (subs){
                        await ApiManager.CreateTransferDestructionTaskForCancelSubscription(subscription,reason,customer);
                        await CancelAbhSubscription(subs, subscription.SubscriptionId);
                        MoengageSFMCPushHelper.PushCancelSubscriptionKindlyhelpEventToMoengage(subscription: subscription);
                        return subs;
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                await Utils.LogErrorAndReportToBugsnag(ex);
                return false;
            }
        }

        /// <summary>
        /// Credits perks only when the subscription was found to be ABH and the cancel succeeded;
        /// the amount values are passed as literals, with the id from BeautyHubId.
        /// </summary>
        private async Task CancelAbhSubscription(bool isCancelled, string subId)
        {
            if (_isAbhSubscription)
            {
                if (isCancelled)
                {
                    await AdhApiClient.UpdatePerksPoints(BeautyHubId, 0, 100, AppText.cancelledSubscriptionPerks, subId, "Business Registration", "Added");
                }
            }
        }

        private async Task CheckAbhActive() 
        {
            // The client instance is obtained with CacheTime.UnlimitedRelative, and the check uses
            // the stored ABH consultant id together with the subscription id.
            var instance = BarrelApiClient<IDotNetAbhApiClientItem>.Instance(CacheTime.UnlimitedRelative);

            isAbhSubscription = await instance.IsAbhSubscription(AppSettings.AbhConsultantId, _sorSubscription.SubscriptionId);
        }
    }
}
