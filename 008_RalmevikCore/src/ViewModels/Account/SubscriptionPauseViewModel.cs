/*
 * Runs the pause-subscription confirmation screen: Prepare keeps the subscription, InitViewAsync
 * sets its texts and button styles, and the action button sends a pause request for the
 * subscription id. A non-null response closes the screen with a SubscriptionDetailResult, and a
 * null one leaves it open. Any exception shows a retry/cancel dialog, logs the outcome as an
 * analytics event and, on retry, sends the same request again.
 */
using Acr.UserDialogs;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System;
using System.Threading.Tasks;

namespace Ralmevik.Core.ViewModels.Account
{
    public class SubscriptionPauseViewModel : BaseSubscriptionActionViewModel<SorSubscription, DTO.Salesforce.Subscription>
    {
        private SorSubscription _sorSubscription;

        public SubscriptionPauseViewModel(Interfaces.IAggregatedServices services, Interfaces.ISubscriptionService subscriptionService) : base(services, subscriptionService)
        {
        }

        #region Lifecycle

        /// <summary>
        /// Must run before DoActionAsync, as CallApi reads _sorSubscription.SubscriptionId without
        /// a null check.
        /// </summary>
        public override void Prepare(SorSubscription parameter)
        {
            _sorSubscription = parameter;
        }
        #endregion

        public override Task InitViewAsync()
        {
            Title = RalmevikConstantStrings.PauseSubscription;
            Description = "Deliveries of this subscription stop until you reactivate it.";
            ActionTitle = RalmevikConstantStrings.PauseSubscription;
            CancelTitle = RalmevikConstantStrings.Cancel;
            ActionStyle = Tools.Enums.ButtonStyle.Primary;
            CancelStyle = Tools.Enums.ButtonStyle.Secondary;
            DescriptionMsgVisibility = true;
            return Task.CompletedTask;
        }

        public override Task DoActionAsync() => CallApi();

        public override Task DoCancelAsync() => _navigationService.Close(this);

        private async Task CallApi()
        {
            try
            {
                var response = await _crmClient.SorSubscriptionPause(_sorSubscription.SubscriptionId);

                if (response != null)
                {
                    await _navigationService.Close(this, new SubscriptionDetailResult(response));
                }
            }
            catch (Exception e)
            {
                if (await ShowServiceErrorMessage(e))
                {
                    // Each retry is another nested call, so the user can keep retrying as long as
                    // they choose Retry; the outer call finishes only when the innermost one does.
                    await CallApi();
                }
            }
        }

        #region Service Error Handling
        private async Task<bool> ShowServiceErrorMessage(Exception e)
        {
            var alertConfig = new ConfirmConfig();
            // The dialog's text comes from the exception; only the two button labels are set here.
            alertConfig = RalmevikComparisonService.GetErrorMessage(e, 0);
            alertConfig.OkText = RalmevikConstantStrings.Retry;
            alertConfig.CancelText = RalmevikConstantStrings.Cancel;

            var result = await _userDialogs.ConfirmAsync(alertConfig);

            // Records ApiRetry as the destination when the user chose Retry and Failure otherwise,
            // with ApiFailure as the source in both cases.
            var eventLogProperties = new ActionProperties() { NavigateTo = result ? AnalyticEvents.ApiRetry : AnalyticEvents.Failure, NavigateFrom = AnalyticEvents.ApiFailure, ErrorMessage = e.GetErrorMessage(), FunctionType = PageAction.FailureApi };
            trackActionProperties.AddRange(eventLogProperties.GetActionProperties());
            TrackEvent(trackActionProperties);
            return result;
        }
        #endregion
    }
}
