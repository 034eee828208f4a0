/*
 * Provides a single row linking to all recurring payment transactions, with a fixed localized
 * title and a chevron flag chosen by the caller.
 */
using Ralmevik.Core.Tools.Extensions;

namespace Ralmevik.Core.ViewModels.Cells;

public class SubscriptionTransactionHistoryCellViewModel : BaseCellViewModel
{
    private string _title;
    private bool _chevronEnabled;

    public string Title
    {
        get => _title;
        set => SetProperty(ref _title, value);
    }

    public bool ChevronEnabled
    {
        get => _chevronEnabled;
        set => SetProperty(ref _chevronEnabled, value);
    }
    
    public SubscriptionTransactionHistoryCellViewModel(bool chevronEnabled)
    {
        Title = "all_recurring_payment_transactions".Localized();
        ChevronEnabled = chevronEnabled;
    }
}
