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
    /// <summary>
    /// Sends a pause request for one subscription and closes with the updated subscription as the
    /// navigation result.
    /// </summary>
    public class SubscriptionPauseViewModel : BaseSubscriptionActionViewModel<SorSubscription, DTO.Salesforce.Subscription>
    {
        private SorSubscription _sorSubscription;

        #region Lifecycle

        public override void Prepare(SorSubscription parameter)
        {
            _sorSubscription = parameter;
        }
        #endregion

        private async Task CallApi()
        {
            try
            {
                // Prepare must run before this call, or _sorSubscription is null and the access
                // throws inside the try.
                var response = await _crmClient.SorSubscriptionPause(_sorSubscription.Id);

                // A null response leaves the page open with no message and no retry.
                if (response != null)
                {
                    await _navigationService.Close(this, new SubscriptionDetailResult(response));
                }
            }
            catch (Exception e)
            {
                if (await ShowServiceErrorMessage(e))
                {
                    // Retries recursively with no cap; each Retry tap adds one more awaited call,
                    // and Cancel ends the chain.
                    await CallApi();
                }
            }
        }

        #region Service Error Handling
        private async Task<bool> ShowServiceErrorMessage(Exception e)
        {
            var alertConfig = new ConfirmConfig();
            // Replaces the config created above, so only the button texts set below are changed.
            alertConfig = RalmevikComparisonService.GetErrorMessage(e, 0);
            alertConfig.OkText = RalmevikConstantStrings.Retry;
            alertConfig.CancelText = RalmevikConstantStrings.Cancel;

            var result = await _userDialogs.ConfirmAsync(alertConfig);

            // Retry is logged as ApiRetry and Cancel as Failure, both coming from ApiFailure.
            var eventLogProperties = new ActionProperties() { NavigateTo = result ? AnalyticEvents.ApiRetry : AnalyticEvents.Failure, NavigateFrom = AnalyticEvents.ApiFailure, ErrorMessage = e.GetErrorMessage(), FunctionType = PageAction.FailureApi };
            trackActionProperties.AddRange(eventLogProperties.GetActionProperties());
            TrackEvent(trackActionProperties);
            return result;
        }
        #endregion
    }
}
