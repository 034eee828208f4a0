// Namespaces the app's files import and take nothing from.
// Each holds no type; the importing files are named beside it.
// Views/Base/BaseCollectionTableViewCell.cs
namespace Prisatix.MAUI.Abstractions { }
// Views/Cells/OnboardingHomeCollectionViewCell.cs, Views/Cells/OrderDetailsCartProductTableViewCell.cs
namespace Ralmevik.Core.Control.Button { }
// Views/Cells/OrderConfirmationDetailTableViewCell.cs, Views/Cells/OrderDetailsCartProductTableViewCell.cs
namespace Ralmevik.Core.Control.Image { }
// Views/Cells/OnboardingHomeCollectionViewCell.cs, Views/Cells/OrderConfirmationCardTableViewCell.cs, Views/Cells/OrderConfirmationDetailTableViewCell.cs, Views/Cells/OrderConfirmationHeaderTableViewCell.cs, Views/Cells/OrderDetailsCartProductTableViewCell.cs
namespace Ralmevik.Core.Control.Label { }
// Views/Cells/OrderConfirmationCardTableViewCell.cs, Views/Cells/OrderConfirmationDetailTableViewCell.cs, Views/Cells/OrderConfirmationHeaderTableViewCell.cs, Views/Cells/OrderDetailsCartProductTableViewCell.cs
namespace Ralmevik.Core.Control.Temp { }
// Views/Cells/OrderConfirmationCardTableViewCell.cs, Views/Cells/OrderConfirmationDetailTableViewCell.cs, Views/Cells/OrderConfirmationHeaderTableViewCell.cs, Views/Cells/OrderDetailsCartProductTableViewCell.cs
namespace Ralmevik.Core.Control.View { }
// CustomControls/DynamicHeightCategoriesCollectionView.cs, DataSources/PolymorphicCollectionViewSource.cs
namespace Ralmevik.Core.DTO { }
// Views/Cells/StoreTableViewCell.cs
namespace Ralmevik.Core.Enums { }
// Views/Base/BaseCardCollectionViewCell.cs, Views/Base/BaseCardTableViewCell.cs, Views/Base/BaseStoreLocatorViewController.cs, Views/Cells/RecentSearchListTableViewCell.cs
namespace Ralmevik.Core.Extensions { }
// View/Base/BaseListViewController.cs, Views/Cells/HomescreenWaterTestTableViewCell.cs
namespace Ralmevik.Core.Helpers { }
// Views/HomeTabViewController.cs
namespace Ralmevik.Core.Models.Api.Models.Actions { }
// Views/HomeTabViewController.cs
namespace Ralmevik.Core.Models.Api.Models.Profile { }
// Views/Cells/NeedHelpFooterTableViewCell.cs
namespace Ralmevik.Core.ResourceHelper { }
// Converters/ABHCreditsExpiringConverter.cs, Converters/ABHDetailConverter.cs, Converters/CartDeliveryArrivesByConverter.cs, Converters/CartStorePickupDetailConverter.cs, Converters/CheckoutDetailConverter.cs, Converters/CheckoutItemsTitleConverter.cs, Converters/DeliveryByWhenConverter.cs, Converters/FreeShippingConverter.cs, Converters/GiftCardBalanceTextConverter.cs, Converters/GuestUserSignUpRewardsTextConverter.cs, Converters/InStockConverter.cs, Converters/ManagePoolUnderlineConverter.cs, Converters/PickupWhenConverter.cs, Converters/PoolPerksPasswordMessageConverter.cs, Converters/PoolUnderlineConverter.cs, Converters/PopularItemsUnderlineConverter.cs, Converters/ShippingTextConverter.cs, Converters/TextColorStyleConverter.cs, Converters/TextToHtmlConverter.cs, Converters/WebViewHtmlValueConverter.cs, CustomControls/VideoView.cs
namespace Ralmevik.Core.Resources { }
// Views/Cells/OnboardingHomeCollectionViewCell.cs, Views/Cells/OrderConfirmationCardTableViewCell.cs, Views/Cells/OrderConfirmationDetailTableViewCell.cs, Views/Cells/OrderConfirmationHeaderTableViewCell.cs, Views/Cells/OrderDetailsCartProductTableViewCell.cs
namespace Ralmevik.Core.Util { }
// Views/Cells/DebugInfoTableViewCell.cs
namespace Ralmevik.Core.ViewModel.Analytics { }
// Views/Cells/DeviceCollectionViewCell.cs
namespace Ralmevik.Core.ViewModel.TestKit { }
// Views/Cells/VisibleAlgaeTableViewCell.cs
namespace Ralmevik.Core.ViewModels.Cell { }
// Views/Account/PerksTabViewController.cs
namespace Ralmevik.Core.ViewModels.Cells.Account { }
// Views/Cells/OrderConfirmationCardTableViewCell.cs, Views/Cells/OrderConfirmationDetailTableViewCell.cs, Views/Cells/OrderConfirmationHeaderTableViewCell.cs, Views/Cells/OrderDetailsCartProductTableViewCell.cs
namespace Ralmevik.Core.iOS.Binding.Target { }
// Views/Cells/OnboardingHomeCollectionViewCell.cs, Views/Cells/OrderConfirmationCardTableViewCell.cs, Views/Cells/OrderConfirmationDetailTableViewCell.cs, Views/Cells/OrderConfirmationHeaderTableViewCell.cs, Views/Cells/OrderDetailsCartProductTableViewCell.cs
namespace Ralmevik.Core.iOS.Binding.Target.Theme { }
// Views/Cells/HomescreenWaterTestTableViewCell.cs
namespace Ralmevik.DTO.Helpers { }
// Views/Cells/BestSellerTableViewCell.cs
namespace Ralmevik.DTO.Marketing { }
// Tools/Helpers/DevicePaymentHelper.cs
namespace Ralmevik.DTO.Models { }
// Views/Cells/StoreTableViewCell.cs
namespace Ralmevik.Extensions.Extensions { }
// Views/Cells/StoreTableViewCell.cs
namespace Ralmevik.Extensions.iOS.Extensions { }
// Views/Cells/OrderConfirmationDetailTableViewCell.cs, Views/Cells/OrderConfirmationHeaderTableViewCell.cs
namespace Ralmevik.ViewModel { }
// Views/Cells/OrderConfirmationCardTableViewCell.cs, Views/Cells/OrderConfirmationDetailTableViewCell.cs, Views/Cells/OrderConfirmationHeaderTableViewCell.cs, Views/Cells/OrderDetailsCartProductTableViewCell.cs
namespace Ralmevik.ViewModel.Cell { }
// Views/HomeTabViewController.cs
namespace Ralmevik.iOS.AppTools { }
// Views/Checkout/CartViewController.cs
namespace Ralmevik.iOS.Application { }
// Views/Cells/NotificationsDisabledTableViewCell.cs
namespace Ralmevik.iOS.Base { }
// Views/Shop/QuantityViewController.cs
namespace Ralmevik.iOS.Cells.Shop { }
// Views/Cells/RewardBarcodeHeaderTableViewCell.cs, Views/Cells/RewardBarcodeInfoTableViewCell.cs, Views/Cells/RewardBarcodeTableViewCell.cs, Views/Cells/RewardListTableViewCell.cs, Views/Cells/RoundedBottomCheckboxTableViewCell.cs
namespace Ralmevik.iOS.Common.Extensions { }
// Views/Cells/RewardBarcodeHeaderTableViewCell.cs, Views/Cells/RewardBarcodeInfoTableViewCell.cs, Views/Cells/RewardBarcodeTableViewCell.cs, Views/Cells/RewardListTableViewCell.cs, Views/Cells/RoundedBottomCheckboxTableViewCell.cs
namespace Ralmevik.iOS.Common.Utilities { }
// Views/Cells/HomescreenWaterTestTableViewCell.cs
namespace Ralmevik.iOS.Controllers { }
// MyPool/MyPoolTabViewController.cs
namespace Ralmevik.iOS.Entities { }
// Views/Cells/BestSellerTableViewCell.cs
namespace Ralmevik.iOS.Extension { }
// Setup.cs
namespace Ralmevik.iOS.Interfaces { }
// CustomControls/CartBarButtonItem.cs, CustomControls/CompactRoundedCornerButton.cs, Views/Base/BaseCardCollectionViewCell.cs, Views/Base/BaseCardTableViewCell.cs, Views/Cells/HomescreenWaterTestTableViewCell.cs
namespace Ralmevik.iOS.Resources { }
// Views/Cells/OnboardingHomeCollectionViewCell.cs
namespace Ralmevik.iOS.Theme { }
// Views/Dialogs/ZipCodeDialogView.cs
namespace Ralmevik.iOS.Tools.Analytics { }
// Views/Base/BasePaymentMethodsViewController.cs, Views/Base/BaseStoreLocatorViewController.cs
namespace Ralmevik.iOS.Tools.Constraints { }
// Views/Reusable/PageSheetModalView.cs, Views/Shop/ShopTabViewController.cs
namespace Ralmevik.iOS.Tools.Helpers.Interface { }
// Views/Reusable/PageSheetModalView.cs, Views/Shop/ShopTabViewController.cs
namespace Ralmevik.iOS.Tools.Helpers.Mapping { }
// Views/Base/BasePaymentMethodsViewController.cs
namespace Ralmevik.iOS.Tools.Notifications { }
// CustomControls/CartBarButtonItem.cs, CustomControls/CompactRoundedCornerButton.cs, Views/Base/BaseSwipeListViewController.cs
namespace Ralmevik.iOS.Utilities { }
// Views/Base/BaseCollectionTableViewCell.cs
namespace Ralmevik.iOS.ViewModels { }
// Views/Cells/BestSellerTableViewCell.cs
namespace Ralmevik.iOS.ViewModels.ContentManagement { }
// Views/Cells/OrderConfirmationDetailTableViewCell.cs, Views/Cells/OrderDetailsCartProductTableViewCell.cs
namespace Ralmevik.iOS.Views.Cells.MotionSensor { }
// Views/Reusable/PageSheetModalView.cs
namespace Ralmevik.iOS.Views.Cells.PageSheetCustomView { }
// Views/Shop/ShopTabViewController.cs
namespace Ralmevik.iOS.Views.Cells.Shop.ProductsListView { }
// Views/Cells/HomescreenWaterTestTableViewCell.cs
namespace Ralmevik.iOS.Views.Controllers { }
// Views/Cells/RewardBarcodeDetailCollectionViewCell.cs, Views/Cells/RoundedBottomCheckboxTableViewCell.cs
namespace Ralmevik.iOS.Views.ViewModels { }
// Views/Shop/ProductsListViewController.cs
namespace Ralmevik.iOS.Tools.Helpers.Custom { }
// Views/Shop/ProductsListViewController.cs
namespace Ralmevik.iOS.Tools.Helpers.DeviceDetection { }
// Views/Shop/ProductsListViewController.cs
namespace Ralmevik.iOS.ViewModels.Shop { }
// Views/Shop/ProductsListViewController.cs
namespace Ralmevik.iOS.Views.Cells.Shop.FilterView { }
// Views/Base/BaseEntryTableViewCell.cs, Views/Base/BaseHtmlTableViewCell.cs
namespace Ralmevik.Core.Services.Common { }
// Views/Base/BaseEntryTableViewCell.cs, Views/Base/BaseHtmlTableViewCell.cs, Views/Base/BaseSubscriptionDeliverTableViewCell.cs
namespace Ralmevik.iOS.Tools.Constants { }
// Views/Account/EditPoolProfileViewController.cs
namespace PaymentService { }
// Views/Base/BaseAddPaymentMethodViewController.cs
namespace Ralmevik.BusinessLayer { }
// Views/Checkout/AddNewGiftCardViewController.cs
namespace Ralmevik.Core.Common.Constants { }
// Views/Checkout/AddNewGiftCardViewController.cs
namespace Ralmevik.Core.Common.Events { }
// Views/Checkout/AddNewGiftCardViewController.cs, Views/Dialogs/PartsSchematicDialogViewController.cs
namespace Ralmevik.Core.Common.Helpers { }
// Views/Checkout/AddNewGiftCardViewController.cs
namespace Ralmevik.Core.Common.Interfaces { }
// Views/Base/BaseAddressListViewController.cs, Views/Checkout/WebViewViewController.cs
namespace Ralmevik.Core.Events.Messages { }
// Views/Base/BaseAddPaymentMethodViewController.cs
namespace Ralmevik.Core.Events.Messages.Account { }
// Views/Checkout/SecureCodeInfoDialogViewController.cs, Views/Checkout/WebViewViewController.cs
namespace Ralmevik.Core.Events.Messages.Checkout { }
// Views/StoreLocator/SelectMyStoreLocatorViewController.cs
namespace Ralmevik.Core.Factory { }
// Views/Account/TransactionListViewController.cs
namespace Ralmevik.Core.Interfaces.Commands { }
// Views/Checkout/OrderConfirmationViewController.cs, Views/Checkout/OrderSummaryViewController.cs
namespace Ralmevik.Core.Services.Interface { }
// Views/Account/PaymentMethodsViewController.cs, Views/Account/TransactionDetailsViewController.cs, Views/Account/TransactionListViewController.cs
namespace Ralmevik.Core.Services.Interfaces { }
// Views/Checkout/AddNewGiftCardViewController.cs
namespace Ralmevik.Core.ViewModels.Account.Wallet { }
// Views/Account/EditPoolProfileViewController.cs
namespace Ralmevik.Core.ViewModels.Cells.MyPool { }
// Views/Account/TransactionDetailsViewController.cs
namespace Ralmevik.Core.ViewModels.Commands { }
// Views/Checkout/AddNewGiftCardViewController.cs
namespace Ralmevik.Core.ViewModels.Menu { }
// Home/HomeGenericTableViewCell.cs
namespace Ralmevik.Core.ViewModels.Onboarding { }
// Views/Rewards/MemberDealListViewController.cs
namespace Ralmevik.Core.ViewModels.Rewards.ItemViewModel { }
// Views/Base/BaseAddressListViewController.cs
namespace Ralmevik.Events.Messages.Account { }
// Views/Checkout/SecureCodeInfoDialogViewController.cs
namespace Ralmevik.Events.Messages.Checkout { }
// Views/Base/BaseAddOrEditAddressViewController.cs
namespace Ralmevik.PersistedData.FENRETIAModels { }
// Views/StoreLocator/LocationSuggestionsViewController.cs, Views/StoreLocator/SelectMyStoreLocatorViewController.cs
namespace Ralmevik.SAL.ClientFramework.Data.Location { }
// Views/StoreLocator/SelectMyStoreLocatorViewController.cs
namespace Ralmevik.SAL.ClientFramework.Data.Location.Address { }
// Views/MyPool/MyPoolProfileListViewController.cs
namespace Ralmevik.iOS.Cells.MyPool { }
// Views/MyPool/MaintenanceRemindersViewController.cs
namespace Ralmevik.iOS.Cells.TreatmentOptions { }
// Views/Dialogs/UseMyPerkAccountDialogViewController.cs
namespace Ralmevik.iOS.Common.Helpers { }
// Views/Base/BaseAddPaymentMethodViewController.cs
namespace Ralmevik.iOS.Events.Args.Account { }
// Views/Checkout/SecureCodeInfoDialogViewController.cs
namespace Ralmevik.iOS.Events.Args.Checkout { }
// Views/Base/BaseAddOrEditAddressViewController.cs, Views/Checkout/WebViewViewController.cs
namespace Ralmevik.iOS.Events.OperationResults { }
// Views/Base/BaseAddOrEditAddressViewController.cs, Views/Base/BaseAddressListViewController.cs, Views/Checkout/WebViewViewController.cs
namespace Ralmevik.iOS.Events.Requests { }
// WaterTesting/WaterTestInputViewController.cs, WaterTesting/WaterTestSummaryViewController.cs
namespace Ralmevik.iOS.Extentions { }
// Views/Checkout/CheckoutAddressDialogViewController.cs
namespace Ralmevik.iOS.Forms { }
// RewardAndDeal/BarcodeDetailViewController.cs
namespace Ralmevik.iOS.RewardAndDeal.CollectionView.CollectionViewSources { }
// Views/StoreLocator/StoreCalloutView.cs
namespace Ralmevik.iOS.Services.ApiService { }
// Views/Base/BaseAddPaymentMethodViewController.cs
namespace Ralmevik.iOS.Stores { }
// WaterTesting/WaterTestSummaryViewController.cs
namespace Ralmevik.iOS.TabBar { }
// Account/AddressSuggestionViewController.cs
namespace Ralmevik.iOS.Tools.Controls { }
// Views/StoreLocator/PickupLocatorViewController.cs, Views/StoreLocator/SelectMyStoreLocatorViewController.cs, Views/StoreLocator/StoreCalloutView.cs
namespace Ralmevik.iOS.Tools.Converters { }
// Views/WaterTesting/WaterTestHistoryListViewController.cs
namespace Ralmevik.iOS.Tools.Interfaces { }
// Views/StoreLocator/SelectMyStoreLocatorViewController.cs
namespace Ralmevik.iOS.Tools.Managers { }
// Views/Dialogs/PartsSchematicDialogViewController.cs
namespace Ralmevik.iOS.Tools.Services.Caching { }
// Views/Dialogs/PartsSchematicDialogViewController.cs
namespace Ralmevik.iOS.Tools.Services.Caching.Model { }
// Views/Dialogs/PartsSchematicDialogViewController.cs, Views/Dialogs/UseMyPerkAccountDialogViewController.cs
namespace Ralmevik.iOS.Tools.Services.ImageService { }
// Views/Checkout/AddNewGiftCardViewController.cs, Views/Dialogs/PartsSchematicDialogViewController.cs, Views/Dialogs/UseMyPerkAccountDialogViewController.cs
namespace Ralmevik.iOS.Tools.Utility { }
// Views/StoreLocator/StoreCalloutView.cs
namespace Ralmevik.iOS.Tools.Utils { }
// Views/Checkout/CheckoutAddPaymentMethodViewController.cs
namespace Ralmevik.iOS.Tools.Validation { }
// Views/StoreLocator/StoreCalloutView.cs
namespace Ralmevik.iOS.Tools.Vendor { }
// Views/StoreLocator/LocationSuggestionsViewController.cs, Views/StoreLocator/PickupLocatorViewController.cs, Views/StoreLocator/SelectMyStoreLocatorViewController.cs, Views/StoreLocator/StoreCalloutView.cs
namespace Ralmevik.iOS.Tools.Views { }
// Views/StoreLocator/LocationSuggestionsViewController.cs, Views/StoreLocator/PickupLocatorViewController.cs, Views/StoreLocator/SelectMyStoreLocatorViewController.cs, Views/StoreLocator/StoreCalloutView.cs
namespace Ralmevik.iOS.Tools.Views.Cells { }
// Views/Checkout/OrderConfirmationViewController.cs
namespace Ralmevik.iOS.View.Base.Delegates { }
// Views/Checkout/OrderConfirmationViewController.cs
namespace Ralmevik.iOS.View.Checkout.SectionDataSource { }
// Views/Dialogs/UseMyPerkAccountDialogViewController.cs
namespace Ralmevik.iOS.Views.Account.Helpers.CustomControls { }
// Views/Checkout/AddNewGiftCardViewController.cs
namespace Ralmevik.iOS.Views.Base.Interfaces { }
// Views/Base/BaseAddOrEditAddressViewController.cs, Views/Base/BaseAddressListViewController.cs, Views/Checkout/StorePickupViewController.cs
namespace Ralmevik.iOS.Views.Cells.Checkout { }
// Views/MyPool/AbhCalibrationViewController.cs
namespace Ralmevik.iOS.Views.Cells.MyPool { }
// Views/Rewards/MemberDealListViewController.cs
namespace Ralmevik.iOS.Views.Cells.Rewards { }
// Views/Checkout/AddNewGiftCardViewController.cs
namespace Ralmevik.iOS.Views.Checkout.Cells { }
// Views/Checkout/AddNewGiftCardViewController.cs
namespace Ralmevik.iOS.Views.Menu.Cells { }
// Views/Checkout/OrderSummaryViewController.cs
namespace Ralmevik.iOS.Views.Points { }
// RewardAndDeal/BarcodeDetailViewController.cs
namespace ValvoDor.iOS { }
// Converters/StrikethroughConverter.cs
namespace Ralmevik.DTO.FromResponse { }
// Converters/StrikethroughConverter.cs
namespace Ralmevik.DTO.FromResponse.SOS { }
// Converters/StrikethroughConverter.cs
namespace Ralmevik.DTO.FromResponse.SOS.Category { }
// Converters/StrikethroughConverter.cs
namespace Ralmevik.DTO.FromResponse.SOS.Product { }
// Converters/StrikethroughConverter.cs
namespace Ralmevik.DTO.Request { }
// Converters/StrikethroughConverter.cs
namespace Ralmevik.DTO.Sos.Cart { }
// Converters/StrikethroughConverter.cs
namespace Ralmevik.DTO.Sos.Checkout { }
// Converters/StrikethroughConverter.cs
namespace Ralmevik.DTO.Sos.Product { }
// Converters/StrikethroughConverter.cs
namespace Ralmevik.DTO.Sos.Store { }
// DataSources/PagedTableViewSource.cs
namespace Ralmevik.iOS.UITableViewCells { }
