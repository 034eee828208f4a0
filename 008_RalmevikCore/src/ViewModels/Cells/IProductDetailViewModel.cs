using System.Windows.Input;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// The delivery choices of a product's detail screen, as its fulfilment row shows them: ship
    /// to home, pick up in store (today or later), and what stops either.
    /// </summary>
    public interface IProductDetailViewModel
    {
        string StatisAccessibilityId { get; }
        bool ShouldHideShipToHomeContainer { get; }
        string ShippingText { get; }
        string ShippingPromptText { get; }
        string ShippingFeeMessage { get; }
        string ZipCodeMessageText { get; }
        string ChangeMessageText { get; }
        ICommand ShowChangeZipCodeAlert { get; }
        string FreeShippingText { get; }
        string ShipToHomeNotAvailableText { get; }
        bool ShouldHideShipToHomeNotAvailableContainer { get; }
        bool ShouldHideStorePickupContainer { get; }
        string PickUpDateText { get; }
        string StoreLocation { get; }
        ICommand ChangeLocation { get; }
        string ChangeLocationText { get; }
        bool ShouldHidePickUpTodayContainer { get; }
        string PickupTodayText { get; }
        string SubscriptionText { get; }
        bool ShouldHideSubscribedContainer { get; }
        bool ShouldHideShowRegularShippingContainer { get; }
        bool ShouldHideShipToHomeDeliveryInfo { get; }
        string BOPISNotAvailableText { get; }
        string SubscriptionDetailsText { get; }
        ICommand PDPUpgradePerksMembersCommand { get; }
        string SubscriptionModificationText { get; }
        ICommand FrequencyCollectionViewItemSelectedCommand { get; }
    }
}
