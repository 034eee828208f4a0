namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// Spacer with an optional text above the subscription's addresses.
    /// </summary>
    public class SubscriptionAddressListHeaderCell : BaseCellViewModel
    {
        public string ListHeaderText { get; set; }
        public int Height { get; set; }
    }
}
