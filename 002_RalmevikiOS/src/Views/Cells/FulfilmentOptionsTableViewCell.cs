/*
 * Lays out the fulfilment choices in a product-detail table view cell: ship to home, store pickup,
 * pickup today, subscription and free-shipping messages, and a frequency picker. ApplyBindings
 * builds two binding sets against the same DataContext. The first is typed as
 * IProductDetailViewModel and covers texts, visibility and buttons. The second is typed as
 * FulfilmentOptionsCellViewModel and covers the ship and pickup radios, so that object has to
 * expose the members named by both sets. Each container's visibility comes from a ShouldHide flag
 * passed through the InvertedBool converter. A tap gesture on FrequencyCollectionView turns the
 * item under the view's centre into a row index and runs the view model's frequency selection
 * command with it.
 */
using Foundation;
using Ralmevik.Core.Constants;
using Ralmevik.Core.Services;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.iOS.Util;
using Ralmevik.iOS.Views.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.Platforms.Ios.Binding;
using UIKit;

namespace Ralmevik.iOS.Views.Cells
{
    [Register(nameof(FulfilmentOptionsTableViewCell))]
    public class FulfilmentOptionsTableViewCell : BaseCollectionTableViewCell
    {
        static FulfilmentOptionsTableViewCell()
        {
        }

        protected override void Setup()
        {

		}

        protected override void ApplyBindings()
        {

            // Bindings described on this set are installed together when set.Apply runs further
            // down. The second set, for the radios, is applied separately after it.
            var set = this.CreateBindingSet<FulfilmentOptionsTableViewCell, IProductDetailViewModel>();

            // The converter receives StatisAccessibilityId together with the constant parameter
            // "FulfilmentContainer", and the container gets whatever the converter returns.
            set.Bind(OptionsContainer)
                .For(v => v.BindAccessibilityElement())
                .To(vm => vm.StatisAccessibilityId)
                .WithConversion(new StaticStringValueConverter(), "FulfilmentContainer");

            // InvertedBool flips the flag before BindVisible uses it:
            // ShouldHideShipToHomeContainer true becomes false and hides the container, while
            // false shows it. The later ShouldHide bindings work the same way.
            set.Bind(ShipToHomeContainer)
                .For(v => v.BindVisible())
                .To(vm => vm.ShouldHideShipToHomeContainer)
                .WithConversion("InvertedBool");

            // The resource argument is evaluated once, when ApplyBindings runs, so this binding
            // keeps that string even if the resource value changes later.
            set.Bind(ShippingText)
               .For(v => v.BindTextWithSpanStylingWithResources(ModelProvider.Instance.PDPResources.PDP_OXS_SHIPTOHOME))
               .To(vm => vm.ShippingText)
               .TargetDescription(nameof(ShippingText.AccessibilityIdentifier));

            // Follows the same pattern as ShippingText, with the shipping prompt resource read
            // once at binding time.
            set.Bind(PromptText)
               .For(v => v.BindTextWithSpanStylingWithResources(ModelProvider.Instance.PDPResources.PDP_OXS_SHIPPING_PROMPT))
               .To(vm => vm.ShippingPromptText)
               .TargetDescription(nameof(PromptText.AccessibilityIdentifier));

            // Unlike the bindings above, no resource string is passed here, and only
            // ShippingFeeMessage feeds the label.
            set.Bind(ShipToHomeText)
               .For(v => v.BindTextWithSpanStyling())
               .To(vm => vm.ShippingFeeMessage)
               .TargetDescription(nameof(ShipToHomeText.AccessibilityIdentifier));

            // As in the other TargetDescription calls, nameof yields only the last member name, so
            // every label here passes the same string, "AccessibilityIdentifier".
            set.Bind(ZipCodeLabel)
               .For(v=> v.BindTextWithSpanStyling())
               .To(vm => vm.ZipCodeMessageText)
               .TargetDescription(nameof(ZipCodeLabel.AccessibilityIdentifier));

            // The button's title and its command are bound separately, and this binding sets the
            // title text from ChangeMessageText.
            set.Bind(ChangeZipButton)
               .For(v => v.BindTitle())
               .To(vm => vm.ChangeMessageText)
               .TargetDescription(nameof(ChangeZipButton.AccessibilityIdentifier));

            // With no For, MvvmCross uses a button's default target, its TouchUpInside event, so a
            // tap executes ShowChangeZipCodeAlert.
            set.Bind(ChangeZipButton)
               .To(vm => vm.ShowChangeZipCodeAlert);

            // The resource is read once at binding time, as for ShippingText.
            set.Bind(FreeShippingText)
               .For(v => v.BindTextWithSpanStylingWithResources(ModelProvider.Instance.PDPResources.PDP_OXS_FREE_AFTERPURCHASE_MEMBERSHIP))
               .To(vm => vm.FreeShippingText)
               .TargetDescription(nameof(FreeShippingText.AccessibilityIdentifier));

            set.Bind(ShipToHomeNotAvailable)
               .For(v => v.BindTextWithSpanStyling())
               .To(vm => vm.ShipToHomeNotAvailableText)
               .TargetDescription(nameof(ShipToHomeNotAvailable.AccessibilityIdentifier));

            // Shown only when ShouldHideShipToHomeNotAvailableContainer is false, through the same
            // InvertedBool flip.
            set.Bind(ShipToHomeNotAvailableStackView)
               .For(v => v.BindVisible())
               .To(vm => vm.ShouldHideShipToHomeNotAvailableContainer)
               .WithConversion("InvertedBool");

            // Uses the same inverted flag: ShouldHideStorePickupContainer false shows the pickup
            // container.
            set.Bind(StorePickupContainer)
                .For(v => v.BindVisible())
                .To(vm => vm.ShouldHideStorePickupContainer)
                .WithConversion("InvertedBool");

            set.Bind(StorePickupText)
               .For(v => v.BindTextWithSpanStyling())
               .To(vm => vm.PickUpDateText)
               .TargetDescription(nameof(StorePickupText.AccessibilityIdentifier));

            // Uses plain BindText, so the store location is shown as given, without the span
            // styling the other labels use.
            set.Bind(StorePickupDetailText)
               .For(v => v.BindText())
               .To(vm => vm.StoreLocation)
               .TargetDescription(nameof(StorePickupDetailText.AccessibilityIdentifier));

            // Tap binding for ChangeButton, through the button's default TouchUpInside target as
            // for ChangeZipButton.
            set.Bind(ChangeButton)
               .To(vm => vm.ChangeLocation);

            set.Bind(ChangeButton)
               .For(v => v.BindTitle())
               .To(vm => vm.ChangeLocationText)
               .TargetDescription(nameof(ChangeButton.AccessibilityIdentifier));

            // The pickup-today row is visible when ShouldHidePickUpTodayContainer is false.
            set.Bind(PickupTodayStackView)
                .For(v => v.BindVisible())
                .To(vm => vm.ShouldHidePickUpTodayContainer)
                .WithConversion("InvertedBool");

            set.Bind(PickupTodayText)
               .For(v => v.BindTextWithSpanStyling())
               .To(vm => vm.PickupTodayText)
               .TargetDescription(nameof(PickupTodayText.AccessibilityIdentifier));

            // The subscription resource is read once when the binding is created.
            set.Bind(SubscriptionText)
               .For(v => v.BindTextWithSpanStylingWithResources(ModelProvider.Instance.PDPResources.PDP_OXS_SUBSCRIPTION))
               .To(vm => vm.SubscriptionText)
               .TargetDescription(nameof(SubscriptionText.AccessibilityIdentifier));

            set.Bind(SubscriptionContainer)
                .For(v => v.BindVisible())
                .To(vm => vm.ShouldHideSubscribedContainer)
                .WithConversion("InvertedBool");

            // FreeShippingStackView is shown when ShouldHideShowRegularShippingContainer is false.
            set.Bind(FreeShippingStackView)
                .For(v => v.BindVisible())
                .To(vm => vm.ShouldHideShowRegularShippingContainer)
                .WithConversion("InvertedBool");

            // Delivery info is shown when ShouldHideShipToHomeDeliveryInfo is false.
            set.Bind(ShipToHomeDeliveryStackView)
                .For(v => v.BindVisible())
                .To(vm => vm.ShouldHideShipToHomeDeliveryInfo)
                .WithConversion("InvertedBool");


            set.Bind(BOPISNotAvailable)
                .For(v => v.BindTextWithSpanStyling())
                .To(vm => vm.BOPISNotAvailableText)
                .TargetDescription(nameof(BOPISNotAvailable.AccessibilityIdentifier));

            set.Bind(SubscriptionDetailsText)
               .For(v => v.BindTextWithSpanStyling())
               .To(vm => vm.SubscriptionDetailsText)
               .TargetDescription(nameof(SubscriptionDetailsText.AccessibilityIdentifier));

            // The cell itself is passed as the converter parameter, so PDPMemberPerksConvertor
            // receives this view along with the command. The tap goes through the button's default
            // TouchUpInside target.
            set.Bind(PerksMembersButton)
               .To(vm => vm.PDPUpgradePerksMembersCommand)
               .WithConversion("PDPMemberPerksConvertor", this);

            set.Bind(SubscriptionModificationText)
               .For(v => v.BindTextWithSpanStyling())
               .To(vm => vm.SubscriptionModificationText)
               .TargetDescription(nameof(SubscriptionModificationText.AccessibilityIdentifier));

            // Nothing from this set takes effect before this call.
            set.Apply();

            // The two radios show the chosen way (ship or pick up); a tap on either switches.
            var choice = this.CreateBindingSet<FulfilmentOptionsTableViewCell, FulfilmentOptionsCellViewModel>();
            // This second set reads IsShipToHome, IsPickup and ToggleShipCommand from the same
            // DataContext. SelectRadioButtonValueConverter turns each bool into the radio image.
            choice.Bind(ShipRadioImageView).For(v => v.Image).To(vm => vm.IsShipToHome).WithConversion<Ralmevik.Core.MvxConverters.SelectRadioButtonValueConverter>();
            choice.Bind(PickupRadioImageView).For(v => v.Image).To(vm => vm.IsPickup).WithConversion<Ralmevik.Core.MvxConverters.SelectRadioButtonValueConverter>();
            // Both radios execute the same ToggleShipCommand. BindTap lets the image views trigger
            // it, because they have no touch events of their own.
            choice.Bind(ShipRadioImageView).For(v => v.BindTap()).To(vm => vm.ToggleShipCommand);
            choice.Bind(PickupRadioImageView).For(v => v.BindTap()).To(vm => vm.ToggleShipCommand);
            choice.Apply();

            // A tap anywhere picks the item under the collection view's centre, not the item under
            // the finger, treating the view as a centred picker. Note that Center is in the
            // superview's coordinates, so it is converted into the collection view's own before
            // IndexPathForItemAtPoint is called.
            FrequencyCollectionView.AddGestureRecognizer(
                new UITapGestureRecognizer(() =>
                {
                    // Example: the collection view sits at x 20 in its superview with width 300,
                    // so its Center x there is 170. Converted into its own coordinates that is 150
                    // plus the horizontal scroll offset, so with the content scrolled by 240 the
                    // point is 390, which falls on the item in the middle of the visible area.
                    var index = FrequencyCollectionView.IndexPathForItemAtPoint(FrequencyCollectionView.ConvertPointFromView(FrequencyCollectionView.Center, FrequencyCollectionView.Superview));
                    // A null path means the centre point lies in a gap between items or outside
                    // any item, and the tap is ignored. Otherwise the path's Row is passed as the
                    // command parameter, so only the row within its section is used.
                    if (index == null)
                        return;
                    ((DataContext as IProductDetailViewModel).FrequencyCollectionViewItemSelectedCommand as IMvxCommand).Execute(index.Row);
                }));

        }

        [Outlet]
        UILabel BOPISNotAvailable { get; set; }

        [Outlet]
        UIButton ChangeButton { get; set; }

        [Outlet]
        UIButton ChangeZipButton { get; set; }

        [Outlet]
        UIStackView FreeShippingStackView { get; set; }

        [Outlet]
        UILabel FreeShippingText { get; set; }

        /// <summary>
        /// The tap handler reads this property each time it fires instead of capturing the view
        /// when the recognizer is added.
        /// </summary>
        [Outlet]
        UICollectionView FrequencyCollectionView { get; set; }

        [Outlet]
        UIView OptionsContainer { get; set; }

        [Outlet]
        UIButton PerksMembersButton { get; set; }

        /// <summary>
        /// Its image comes from IsPickup through the radio converter, and tapping it runs
        /// ToggleShipCommand.
        /// </summary>
        [Outlet]
        UIImageView PickupRadioImageView { get; set; }

        [Outlet]
        UIStackView PickupTodayStackView { get; set; }

        [Outlet]
        UILabel PickupTodayText { get; set; }

        [Outlet]
        UILabel PromptText { get; set; }

        [Outlet]
        UILabel ShippingText { get; set; }

        /// <summary>
        /// Its image comes from IsShipToHome through the radio converter, and tapping it runs
        /// ToggleShipCommand.
        /// </summary>
        [Outlet]
        UIImageView ShipRadioImageView { get; set; }

        [Outlet]
        UIStackView ShipToHomeContainer { get; set; }

        [Outlet]
        UIStackView ShipToHomeDeliveryStackView { get; set; }

        [Outlet]
        UILabel ShipToHomeNotAvailable { get; set; }

        [Outlet]
        UIStackView ShipToHomeNotAvailableStackView { get; set; }

        [Outlet]
        UILabel ShipToHomeText { get; set; }

        [Outlet]
        UIStackView StorePickupContainer { get; set; }

        [Outlet]
        UILabel StorePickupDetailText { get; set; }

        [Outlet]
        UILabel StorePickupText { get; set; }

        [Outlet]
        UIStackView SubscriptionContainer { get; set; }

        [Outlet]
        UILabel SubscriptionDetailsText { get; set; }

        [Outlet]
        UILabel SubscriptionModificationText { get; set; }

        [Outlet]
        UIImageView SubscriptionRadioImageView { get; set; }

        [Outlet]
        UILabel SubscriptionText { get; set; }

        [Outlet]
        UILabel ZipCodeLabel { get; set; }

        /// <summary>
        /// Disposes and clears every fulfilment outlet, the radio image views included.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            // The null checks let repeated calls and unconnected outlets pass through without
            // effect.
            if (BOPISNotAvailable != null)
            {
                BOPISNotAvailable.Dispose();
                BOPISNotAvailable = null;
            }

            if (ChangeButton != null)
            {
                ChangeButton.Dispose();
                ChangeButton = null;
            }

            if (ChangeZipButton != null)
            {
                ChangeZipButton.Dispose();
                ChangeZipButton = null;
            }

            if (FreeShippingStackView != null)
            {
                FreeShippingStackView.Dispose();
                FreeShippingStackView = null;
            }

            if (FreeShippingText != null)
            {
                FreeShippingText.Dispose();
                FreeShippingText = null;
            }

            if (FrequencyCollectionView != null)
            {
                FrequencyCollectionView.Dispose();
                FrequencyCollectionView = null;
            }

            if (OptionsContainer != null)
            {
                OptionsContainer.Dispose();
                OptionsContainer = null;
            }

            if (PerksMembersButton != null)
            {
                PerksMembersButton.Dispose();
                PerksMembersButton = null;
            }

            if (PickupRadioImageView != null)
            {
                PickupRadioImageView.Dispose();
                PickupRadioImageView = null;
            }

            if (PickupTodayStackView != null)
            {
                PickupTodayStackView.Dispose();
                PickupTodayStackView = null;
            }

            if (PickupTodayText != null)
            {
                PickupTodayText.Dispose();
                PickupTodayText = null;
            }

            if (PromptText != null)
            {
                PromptText.Dispose();
                PromptText = null;
            }

            if (ShippingText != null)
            {
                ShippingText.Dispose();
                ShippingText = null;
            }

            if (ShipRadioImageView != null)
            {
                ShipRadioImageView.Dispose();
                ShipRadioImageView = null;
            }

            if (ShipToHomeContainer != null)
            {
                ShipToHomeContainer.Dispose();
                ShipToHomeContainer = null;
            }

            if (ShipToHomeDeliveryStackView != null)
            {
                ShipToHomeDeliveryStackView.Dispose();
                ShipToHomeDeliveryStackView = null;
            }

            if (ShipToHomeNotAvailable != null)
            {
                ShipToHomeNotAvailable.Dispose();
                ShipToHomeNotAvailable = null;
            }

            if (ShipToHomeNotAvailableStackView != null)
            {
                ShipToHomeNotAvailableStackView.Dispose();
                ShipToHomeNotAvailableStackView = null;
            }

            if (ShipToHomeText != null)
            {
                ShipToHomeText.Dispose();
                ShipToHomeText = null;
            }

            if (StorePickupContainer != null)
            {
                StorePickupContainer.Dispose();
                StorePickupContainer = null;
            }

            if (StorePickupDetailText != null)
            {
                StorePickupDetailText.Dispose();
                StorePickupDetailText = null;
            }

            if (StorePickupText != null)
            {
                StorePickupText.Dispose();
                StorePickupText = null;
            }

            if (SubscriptionContainer != null)
            {
                SubscriptionContainer.Dispose();
                SubscriptionContainer = null;
            }

            if (SubscriptionDetailsText != null)
            {
                SubscriptionDetailsText.Dispose();
                SubscriptionDetailsText = null;
            }

            if (SubscriptionModificationText != null)
            {
                SubscriptionModificationText.Dispose();
                SubscriptionModificationText = null;
            }

            if (SubscriptionRadioImageView != null)
            {
                SubscriptionRadioImageView.Dispose();
                SubscriptionRadioImageView = null;
            }

            if (SubscriptionText != null)
            {
                SubscriptionText.Dispose();
                SubscriptionText = null;
            }

            if (ZipCodeLabel != null)
            {
                ZipCodeLabel.Dispose();
                ZipCodeLabel = null;
            }
        }
    }
}
