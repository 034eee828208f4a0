/*
 * Runs the skip-subscription confirmation screen: Prepare keeps the subscription, InitViewAsync
 * sets its texts and button styles, and the action button sends a skip request by subscription id.
 * A non-null response closes the screen with a SubscriptionDetailResult, and a null one leaves it
 * open. An exception goes to ShowServiceErrorMessage, and a true result sends the same request
 * again.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels.Account;

public class SubscriptionSkipViewModel : BaseSubscriptionActionViewModel<SorSubscription, DTO.Salesforce.Subscription>
{
    private SorSubscription _sorSubscription;

    public SubscriptionSkipViewModel(Interfaces.IAggregatedServices services, Interfaces.ISubscriptionService subscriptionService) : base(services, subscriptionService)
    {
    }

    #region Lifecycle

    public override void Prepare(SorSubscription parameter)
    {
        _sorSubscription = parameter;
    }
    #endregion

    public override Task InitViewAsync()
    {
        Title = RalmevikConstantStrings.SkipSubscription;
        Description = "Your next delivery of this subscription will be skipped.";
        ActionTitle = RalmevikConstantStrings.SkipSubscription;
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
            var response = await _crmClient.SorSubscriptionSkip(_sorSubscription.SubscriptionId);

            if (response != null)
            {
                await _navigationService.Close(this, new SubscriptionDetailResult(response));
            }
        }
        catch (Exception e)
        {
            string title = RalmevikConstantStrings.SubscriptionsSkipCallApi;
            string name = RalmevikConstantStrings.SkipSubscription;
            // Passes the subscription itself, the skip title and the name to the dialog helper;
            // choosing retry recurses, so repeated retries nest further calls.
            if (await ShowServiceErrorMessage(_sorSubscription, e, title, name))
            {
                await CallApi();
            }
        }
    }
}
