// Namespaces the app's files import and take nothing from (the first commit declares them
// nowhere). Each holds no type; the importing files are named beside it.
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
