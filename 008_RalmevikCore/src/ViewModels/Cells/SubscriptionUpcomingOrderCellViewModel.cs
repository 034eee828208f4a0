/*
 * Builds the expandable upcoming-order section from the subscriptions and the product catalog. The
 * constructor starts the section expanded and fills ListItems once. When no subscription is
 * current it adds a single text row. Otherwise the title comes from the first current
 * subscription's next delivery date, and each subscription gets a detail row plus an optional
 * gallons row. The skip callback is passed through to each detail row.
 */
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.DTO.Salesforce;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace Ralmevik.Core.ViewModels.Cells;

public class SubscriptionUpcomingOrderCellViewModel : BaseCellViewModel
{
    private Func<SorSubscription, Task> _skipCallback;
    private string _title;
    private bool _isExpanded;
    private string _chevronImage;
    private ObservableCollection<BaseCellViewModel> _listItems;

    public string Title
    {
        get => _title;
        set => SetProperty(ref _title, value);
    }

    public bool IsExpanded
    {
        get => _isExpanded;
        set => SetProperty(ref _isExpanded, value);
    }

    public string ChevronImage
    {
        get => _chevronImage;
        set => SetProperty(ref _chevronImage, value);
    }

    public ObservableCollection<BaseCellViewModel> ListItems
    {
        get => _listItems;
        set => SetProperty(ref _listItems, value);
    }

    public SubscriptionUpcomingOrderCellViewModel(List<SorSubscription> sorSubscriptions, List<Product> products, Func<SorSubscription, Task> skipCallback)
    {
        IsExpanded = true;
        ChevronImage = "chevron_white_right_arrow";

        _skipCallback = skipCallback;

        PopulateDataSource(sorSubscriptions, products);
    }

    /// <summary>
    /// Toggles IsExpanded only; ChevronImage keeps the value set in the constructor.
    /// </summary>
    public void HandleExpand()
    {
        IsExpanded = !_isExpanded;
    }

    private void PopulateDataSource(List<SorSubscription> sorSubscriptionOrders, List<Product> products)
    {
        ListItems = new ObservableCollection<BaseCellViewModel>();

        // Only subscriptions that are current and not canceled are listed, in the order of the
        // input list.
        var currentSorSubscriptions = sorSubscriptionOrders.Where(x => (x.IsCurrent && !x.IsCanceled)).ToList();
        if (currentSorSubscriptions.Count == 0)
        {
            ListItems.Add(new TextBodyCellViewModel(ResourceService.GetString("no_current_subscriptions_text"), 0, false));
            Title = ResourceService.GetString("no_current_subscriptions_text");
        }
        else
        {
            // The title uses the first current subscription's date for all of them, and
            // DateTime.Parse throws on a missing or unreadable date. A date before the current UTC
            // time selects the past-due text, and the date is shown as full month name, two-digit
            // day and four-digit year.
            var date = DateTime.Parse(currentSorSubscriptions.First().NextDeliveryDate);

            bool isPastDue = date < DateTime.UtcNow;
            Title = $"{(isPastDue ? ResourceService.GetString("str_PastDue") : ResourceService.GetString("str_You_order_will_refil_on"))} {date.ToString("MMMM dd, yyyy")}";

            foreach (var sorSubscription in currentSorSubscriptions)
            {
                Title = $"{(isPastDue ? ResourceService.GetString("str_PastDue") : ResourceService.GetString("str_You_order_will_refil_on"))} {date.ToString("MMMM dd, yyyy")}";
                ListItems.Add(new SubscriptionUpcomingOrderDetailCellViewModel(sorSubscription, products, _skipCallback));

                foreach (var s in sorSubscription.SorProducts)
                {
                    // First throws if products has no entry with this PackID, so the catalog must
                    // cover every pack in the subscription. The loop stops at the first gallon
                    // pack, so each subscription gets at most one gallons row.
                    var product = products.First(x => x.PackID == s.PackID);
                    if (product.PackType == PackUnitType.Gallon)
                    {
                        ListItems.Add(new TextConverterCellViewModel(ResourceService.GetString("add_more_gallons"), 32));
                        break;
                    }
                }
            }
        }
    }
}
