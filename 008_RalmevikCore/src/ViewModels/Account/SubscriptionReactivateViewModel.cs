/*
 * Runs the reactivate-subscription screen: Prepare builds a ReactivateSubscription from the
 * subscription's first product and next refill date. InitViewAsync lays out one selectable cell
 * per weekday for weekly and bi-weekly plans, and each tap moves the request's start date to the
 * next chosen weekday. The action button sends that request: a non-null response closes the screen
 * with a SubscriptionDetailResult, and an exception offers a retry through
 * ShowServiceErrorMessage.
 */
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

public class SubscriptionReactivateViewModel : BaseSubscriptionActionViewModel<SorSubscription, DTO.Salesforce.Subscription>
{
    private SorSubscription _sorSubscription;
    private ReactivateSubscription _reactivateSubscription;

    public SubscriptionReactivateViewModel(Interfaces.IAggregatedServices services, Interfaces.ISubscriptionService subscriptionService) : base(services, subscriptionService)
    {
    }

    /// <summary>
    /// How often the reactivated subscription delivers: from its interval in weeks.
    /// </summary>
    public DeliveryFrequency SelectedDeliveryFrequency => _reactivateSubscription?.Interval switch
    {
        1 => DeliveryFrequency.Weekly,
        2 => DeliveryFrequency.BiWeekly,
        _ => DeliveryFrequency.Monthly,
    };

    /// <summary>
    /// The days of the week the first delivery can fall on, for a weekly subscription.
    /// </summary>
    public List<BaseSubscriptionDeliverCellViewModel> WeekSelection { get; private set; } = new List<BaseSubscriptionDeliverCellViewModel>();

    /// <summary>
    /// The days of the week the first delivery can fall on, for a bi-weekly subscription.
    /// </summary>
    public List<BaseSubscriptionDeliverCellViewModel> BiWeekSelection { get; private set; } = new List<BaseSubscriptionDeliverCellViewModel>();

    public override Task InitViewAsync()
    {
        Title = RalmevikConstantStrings.ReactivateSubscription;
        Description = "Choose the day your deliveries start again.";
        ActionTitle = RalmevikConstantStrings.ReactivateSubscription;
        CancelTitle = RalmevikConstantStrings.Cancel;
        ActionStyle = Tools.Enums.ButtonStyle.Primary;
        CancelStyle = Tools.Enums.ButtonStyle.Secondary;
        DescriptionMsgVisibility = true;

        // Reads _reactivateSubscription without a guard, so Prepare must have run first. The
        // weekday of StartDate decides which cell starts checked; a Wednesday refill date, for
        // example, checks the Wednesday cell.
        var start = _reactivateSubscription.StartDate.Date;
        // Enum.GetValues returns the seven days in value order, Sunday through Saturday, so the
        // cells appear in that order.
        WeekSelection = Enum.GetValues<DayOfWeek>()
            .Select(day => (BaseSubscriptionDeliverCellViewModel)new ReactivateSubscriptionCellViewModel(day.ToString(), day == start.DayOfWeek, DoToggleAsync) { DayOfWeek = day })
            .ToList();
        // The same list instance, not a copy: both properties hold the same seven cells, so
        // unchecking through either affects both.
        BiWeekSelection = WeekSelection;
        // Monthly plans get no day cells and the reason view is hidden; this includes an interval
        // of 0 when the subscription has no products. Weekly and bi-weekly plans show all seven
        // cells.
        ListItems = new System.Collections.ObjectModel.ObservableCollection<BaseCellViewModel>(SelectedDeliveryFrequency == DeliveryFrequency.Monthly ? new List<BaseSubscriptionDeliverCellViewModel>() : WeekSelection);
        ReasonViewVisibility = ListItems.Count > 0;
        return Task.CompletedTask;
    }

    public override Task DoActionAsync() => CallApi();

    public override Task DoCancelAsync() => _navigationService.Close(this);

    /// <summary>
    /// The first delivery falls on the next checked day of the week, from tomorrow on.
    /// </summary>
    private void HandleFrequecySelection()
    {
        var day = WeekSelection.FirstOrDefault(c => c.IsChecked);
        // With no day checked, the start date keeps its previous value, which is the refill date
        // from Prepare if no tap has set one.
        if (day == null)
            return;

        // Starts at tomorrow, so the result is 1 to 7 days ahead: on a Monday, choosing Tuesday
        // gives tomorrow and choosing Monday gives the following Monday, seven days out.
        var date = DateTime.Today.AddDays(1);
        while (date.DayOfWeek != day.DayOfWeek)
            date = date.AddDays(1);
        _reactivateSubscription.StartDate = date;
    }

    #region Lifecycle

    public override void Prepare(SorSubscription parameter)
    {
        _sorSubscription = parameter;
        _reactivateSubscription = new ReactivateSubscription();
        // Uses the first product only; with no products the interval is 0, which
        // SelectedDeliveryFrequency treats as Monthly, and the quantity is 0.
        _reactivateSubscription.Interval = _sorSubscription.Products?.FirstOrDefault()?.DeliveryInterval ?? 0;
        _reactivateSubscription.StartDate = _sorSubscription.NextRefillDate;
        _reactivateSubscription.Quantity = (int)(_sorSubscription.Products?.FirstOrDefault()?.QuantitySelected ?? 0);
    }
    #endregion

    #region On tap methods
    private void DoToggleAsync(BaseSubscriptionDeliverCellViewModel model)
    {
        switch (SelectedDeliveryFrequency)
        {
            case DeliveryFrequency.Weekly:
                // Clears every other day before the tapped cell is toggled, keeping the choice to
                // a single day.
                WeekSelection.Where(c => c.DayOfWeek != model.DayOfWeek).ToList().ForEach(x => x.IsChecked = false);
                break;
            case DeliveryFrequency.BiWeekly:
                BiWeekSelection.Where(c => c.DayOfWeek != model.DayOfWeek).ToList().ForEach(x => x.IsChecked = false);
                break;
            default:
                break;
        }

        model.ToggleSelected();
        // Runs after the toggle, so the start date reflects the new checked state.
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
            var response = await _crmClient.SorSubscriptionReactivate(_sorSubscription.SubscriptionId, _reactivateSubscription);

            if (response != null)
            {
                await _navigationService.Close(this, new SubscriptionDetailResult(response));
            }
        }
        catch (Exception e)
        {
            string title = RalmevikConstantStrings.SubscriptionsReactivateCallApi;
            string name = RalmevikConstantStrings.ReactivateSubscription;
            if (await ShowServiceErrorMessage(_reactivateSubscription, e, title, name))
            {
                // A retry resends the same _reactivateSubscription, including the start date
                // picked so far.
                await CallApi();
            }
        }
    }
    #endregion
}
