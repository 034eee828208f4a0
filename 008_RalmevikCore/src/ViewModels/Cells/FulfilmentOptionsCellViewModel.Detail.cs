/*
 * Maps the fulfilment row's own state onto the property names the iOS fulfilment cell binds, and
 * keeps those bindings current. When a source property such as IsInStoreOnly, PickUpDetailsText or
 * ChangeStoreText is announced, the RaisePropertyChanged override announces each property mapped
 * to it right after. Shipping parts follow IsInStoreOnly, and pickup parts follow
 * PickUpDetailsText and the private availability flag. The subscription, zip code and upgrade
 * bindings are constant nulls or hidden.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Ralmevik.Core.Tools;

namespace Ralmevik.Core.ViewModels.Cells
{
    /// <summary>
    /// The row's choices under the names the iOS fulfilment cell binds, from what the row holds:
    /// shipping unless the product is sold in store only, pickup at the shopper's store (today
    /// where it has the product). This row offers no subscriptions, zip code or membership
    /// upgrade, so those parts stay hidden and empty.
    /// </summary>
    public partial class FulfilmentOptionsCellViewModel : IProductDetailViewModel
    {
        public string StatisAccessibilityId => nameof(FulfilmentOptionsCellViewModel);
        public bool ShouldHideShipToHomeContainer => IsInStoreOnly;
        public string ShippingPromptText => PromptMessageText;
        public string ShippingFeeMessage => ShipText;
        public string ZipCodeMessageText => null;
        public string ChangeMessageText => null;
        public ICommand ShowChangeZipCodeAlert => null;
        public string FreeShippingText => null;
        public string ShipToHomeNotAvailableText => IsInStoreOnly ? Strings.InStoreOnly : null;
        public bool ShouldHideShipToHomeNotAvailableContainer => !IsInStoreOnly;
        public bool ShouldHideStorePickupContainer => false;
        public string PickUpDateText => PickupText;
        public string StoreLocation => PickUpDetailsText;
        public ICommand ChangeLocation => ChangeCommand;
        public string ChangeLocationText => ChangeStoreText;
        /// <summary>
        /// These two read _isAvailableToday, which FollowingMembers does not list, so they are
        /// re-announced only with PickUpDetailsText and take the flag's value at that moment.
        /// </summary>
        public bool ShouldHidePickUpTodayContainer => !_isAvailableToday;
        public string PickupTodayText => _isAvailableToday ? PickUpDetailsText : null;
        public string SubscriptionText => null;
        public bool ShouldHideSubscribedContainer => true;
        public bool ShouldHideShowRegularShippingContainer => true;
        public bool ShouldHideShipToHomeDeliveryInfo => IsInStoreOnly;
        /// <summary>
        /// Shows the select-a-store text only while StoreId is null, and is re-announced with
        /// PickUpDetailsText.
        /// </summary>
        public string BOPISNotAvailableText => StoreId == null ? Strings.SelectAStore : null;
        public string SubscriptionDetailsText => null;
        public ICommand PDPUpgradePerksMembersCommand => null;
        public string SubscriptionModificationText => null;
        public ICommand FrequencyCollectionViewItemSelectedCommand => null;

        /// <summary>
        /// Maps a source property name to the derived bindings that must be re-announced with it; a
        /// derived name missing here stays stale in the cell after its source changes.
        /// </summary>
        private static readonly Dictionary<string, string[]> FollowingMembers = new Dictionary<string, string[]>
        {
            [nameof(IsInStoreOnly)] = new[]
            {
                nameof(ShouldHideShipToHomeContainer), nameof(ShipToHomeNotAvailableText),
                nameof(ShouldHideShipToHomeNotAvailableContainer), nameof(ShouldHideShipToHomeDeliveryInfo)
            },
            [nameof(PickUpDetailsText)] = new[]
            {
                nameof(StoreLocation), nameof(ShouldHidePickUpTodayContainer), nameof(PickupTodayText), nameof(BOPISNotAvailableText)
            },
            [nameof(ChangeStoreText)] = new[] { nameof(ChangeLocationText) },
        };

        /// <summary>
        /// Announces the source first, then each follower in array order, awaiting each one; a name
        /// not in the map raises nothing extra.
        /// </summary>
        public override async Task RaisePropertyChanged(PropertyChangedEventArgs changedArgs)
        {
            await base.RaisePropertyChanged(changedArgs);

            // A null PropertyName, which means all properties, would make the Dictionary lookup
            // throw ArgumentNullException, hence the guard.
            if (changedArgs.PropertyName != null && FollowingMembers.TryGetValue(changedArgs.PropertyName, out var following))
            {
                foreach (var member in following)
                {
                    // Calls base directly, so a follower is never looked up in the map again, even
                    // if it were itself a key.
                    await base.RaisePropertyChanged(new PropertyChangedEventArgs(member));
                }
            }
        }
    }
}
