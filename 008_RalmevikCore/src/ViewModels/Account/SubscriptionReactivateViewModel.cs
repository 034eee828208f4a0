using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace Ralmevik.Core.ViewModels.Account;

/// <summary>
/// Reactivates a paused subscription with an interval, start date and quantity taken from its
/// current values.
/// </summary>
public class SubscriptionReactivateViewModel : BaseSubscriptionActionViewModel<SorSubscription, DTO.Salesforce.Subscription>
{
    private SorSubscription _sorSubscription;
    private ReactivateSubscription _reactivateSubscription;

    #region Lifecycle

    public override void Prepare(SorSubscription parameter)
    {
        _sorSubscription = parameter;
        // A fresh request each time, seeded so an unchanged form reactivates on the same schedule
        // and quantity.
        _reactivateSubscription = new ReactivateSubscription();
        _reactivateSubscription.Interval = _sorSubscription.DeliveryInterval;
        _reactivateSubscription.StartDate = _sorSubscription.NextFulfillmentDate;
        _reactivateSubscription.Quantity = _sorSubscription.ProductQuantity;
    }
    #endregion

    #region On tap methods
    /// <summary>
    /// Weekly and bi-weekly allow one day only, so every other day is cleared before the tapped one
    /// toggles; other frequencies leave other days as they are.
    /// </summary>
    private void DoToggleAsync(BaseSubscriptionDeliverCellViewModel model)
    {
        switch (SelectedDeliveryFrequency)
        {
            case DeliveryFrequency.Weekly:
                // ToList runs the filter first, so the flags change after the query has finished.
                WeekSelection.Where(c => c.DayOfWeek != model.DayOfWeek).ToList().ForEach(x => x.IsChecked = false);
                break;
            case DeliveryFrequency.BiWeekly:
                BiWeekSelection.Where(c => c.DayOfWeek != model.DayOfWeek).ToList().ForEach(x => x.IsChecked = false);
                break;
            default:
                break;
        }

        // Toggles after the clearing, so a second tap on the only checked day unchecks it and
        // leaves no day selected.
        model.ToggleSelected();
        HandleFrequecySelection();
        TrackingProperties properties = new ActionProperties() { NavigateTo = PageTitle, NavigateFrom = PageTitle, FunctionType = PageAction.Toggle }.GetActionProperties();
        trackActionProperties.AddRange(properties);
        TrackEvent(trackActionProperties);
    }
    #endregion

    #region API Method
    private async Task CallApi()
    {
        try
        {
            var response = await _crmClient.SorSubscriptionReactivate(_sorSubscription.Id, _reactivateSubscription);

            if (response != null)
            {
                await _navigationService.Close(this, new SubscriptionDetailResult(response));
            }
        }
        catch (Exception e)
        {
            string title = RalmevikConstantStrings.SubscriptionsReactivateCallApi;
            string name = RalmevikConstantStrings.ReactivateSubscription;
            // Retries recursively with no cap until the user cancels; the same request object is
            // sent again.
            if (await ShowServiceErrorMessage(_reactivateSubscription, e, title, name))
            {
                await CallApi();
            }
        }
    }
    #endregion
}
