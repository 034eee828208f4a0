namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// Spacer with an optional text below the subscription's addresses.
    /// </summary>
    public class SubscriptionAddressListFooterCell : BaseCellViewModel
    {
        public string ListHeaderText { get; set; }
        public int Height { get; set; }
    }
}
