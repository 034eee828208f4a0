// Namespaces the cells import and take nothing from.
// Each holds no type; the importing cells are named beside it.
// Views/Cells/SubscriptionDetailTableViewCell.cs
namespace Prisatix.MAUI.Callback { }
// Views/Cells/ProductDescriptionTableViewCell.cs
namespace Ralmevik.CMS.Core { }
// Views/Cells/CustomerCareHeaderTableViewCell.cs
namespace Ralmevik.CareAccountLib.Entities { }
// Views/Cells/CustomerCareHeaderTableViewCell.cs
namespace Ralmevik.CareAccountLib.Services { }
// Views/Cells/CreditsTableViewCell.cs, Views/Cells/CustomHorizontalSeparatorTableViewCell.cs, Views/Cells/CustomSearchBarTableViewCell.cs, Views/Cells/CustomerCareHeaderTableViewCell.cs, Views/Cells/CustomerGiftCardTableViewCell.cs
namespace Ralmevik.Common { }
// Views/Cells/NewPaymentMethodTableViewCell.cs
namespace Ralmevik.Core.Constants.Monitoring { }
// Views/Cells/OrderConfirmationPoolPerksSectionTableViewCell.cs
namespace Ralmevik.Core.Control.Bar { }
// Views/Cells/OrderConfirmationPoolPerksSectionTableViewCell.cs
namespace Ralmevik.Core.Control.Label.Point { }
// Views/Cells/OrderConfirmationPoolPerksSectionTableViewCell.cs
namespace Ralmevik.Core.Control.Task { }
// Views/Cells/EntryCardTableViewCell.cs, Views/Cells/EntryDatePickerTableViewCell.cs, Views/Cells/EntrySecureCodeTableCellViewModel.cs, Views/Cells/OrderSummaryAffirmPayTableViewCell.cs
namespace Ralmevik.Core.Entities { }
// Views/Cells/WaterTestInputTableViewCell.cs
namespace Ralmevik.Core.Enum { }
// Views/Cells/MemberDealListTableViewCell.cs
namespace Ralmevik.Core.Intefaces.ViewModel.AppShortcutOffer { }
// Views/Cells/ImageWithDescriptionTableViewCell.cs
namespace Ralmevik.Core.Intefaces.ViewModel.Product { }
// Views/Cells/ImageWithDescriptionTableViewCell.cs
namespace Ralmevik.Core.Intefaces.ViewModel.Product.Main { }
// Views/Cells/ImageWithDescriptionTableViewCell.cs
namespace Ralmevik.Core.Intefaces.ViewModel.Product.Product { }
// Views/Cells/ManagePoolProfileSummaryViewCell.cs, Views/Cells/ManagePoolWaterTestTableViewCell.cs
namespace Ralmevik.Core.Intefaces.ViewModel.Services { }
// Views/Cells/ButtonTableViewCell.cs
namespace Ralmevik.Core.Interface { }
// Views/Cells/ButtonTableViewCell.cs, Views/Cells/CartItemTableViewCell.cs
namespace Ralmevik.Core.Localization { }
// Views/Cells/NewPaymentMethodTableViewCell.cs
namespace Ralmevik.Core.Logging.Serilog { }
// Views/Cells/PerksTableViewCell.cs
namespace Ralmevik.Core.Managers.Analytics { }
// Views/Cells/PerkTransactionTableViewCell.cs, Views/Cells/PerksTableViewCell.cs, Views/Cells/PickupPersonHeaderTableViewCell.cs, Views/Cells/PickupStatusTableViewCell.cs
namespace Ralmevik.Core.Managers.Config { }
// Views/Cells/PickupStatusProductTableViewCell.cs, Views/Cells/PickupStatusTableViewCell.cs, Views/Cells/PickupStoreTableViewCell.cs
namespace Ralmevik.Core.Managers.Converter { }
// Views/Cells/PickupStatusProductTableViewCell.cs, Views/Cells/PickupStatusTableViewCell.cs, Views/Cells/PickupStoreTableViewCell.cs
namespace Ralmevik.Core.Managers.Style { }
// Views/Cells/DropDownImageTableViewCell.cs, Views/Cells/DropDownTableViewCell.cs
namespace Ralmevik.Core.Messages { }
// Views/Cells/MyPoolProfilesCollectionTableViewCell.cs
namespace Ralmevik.Core.Messenger { }
// Views/Cells/GiftCardDetailTableViewCell.cs
namespace Ralmevik.Core.Model.Cart.CartSummary { }
// Views/Cells/SubscriptionPaymentMethodTableViewCell.cs
namespace Ralmevik.Core.Models.Orders { }
// Views/Cells/SelectStoreTableViewCell.cs, Views/Cells/ShippingMethodTableViewCell.cs, Views/Cells/ShippingMethodsTableViewCell.cs, Views/Cells/SmallThumbnailImageTableViewCell.cs, Views/Cells/StoreStockTableViewCell.cs
namespace Ralmevik.Core.MvxConverters { }
// Views/Cells/DropDownImageOptionTableViewCell.cs, Views/Cells/DropDownImageTableViewCell.cs, Views/Cells/DropDownTableViewCell.cs
namespace Ralmevik.Core.Settings { }
// Views/Cells/WaterTestCardCollectionViewCell.cs, Views/Cells/WaterTestHistoryListCollectionViewCell.cs, Views/Cells/WaterTestQualityScoreTableViewCell.cs
namespace Ralmevik.Core.Strings { }
// Views/Cells/CartProductTableViewCell.cs
namespace Ralmevik.Core.Utilities { }
// Views/Cells/WaterTestInputTableViewCell.cs
namespace Ralmevik.Core.Validation { }
// Views/Cells/WaterTestDeviceStatusTableViewCell.cs
namespace Ralmevik.Core.ViewModel.DeviceConnection { }
// Views/Cells/WaterTestChemicalValueCollectionViewCell.cs
namespace Ralmevik.Core.ViewModel.PullTest { }
// Views/Cells/WaterTestCardCollectionViewCell.cs, Views/Cells/WaterTestDeviceStatusTableViewCell.cs, Views/Cells/WaterTestHistoryDateDropdownCollectionViewCell.cs, Views/Cells/WaterTestHistoryListCollectionViewCell.cs, Views/Cells/WaterTestInputTableViewCell.cs, Views/Cells/WaterTestQualityScoreTableViewCell.cs, Views/Cells/WebViewTableCellView.cs
namespace Ralmevik.Core.ViewModel.WaterTest { }
// Views/Cells/OrderSummaryAffirmTableViewCell.cs
namespace Ralmevik.Core.ViewModels.Affirm { }
// Views/Cells/OrderSummaryApplePayTableViewCell.cs
namespace Ralmevik.Core.ViewModels.ApplePay { }
// Views/Cells/ShippingMethodTableViewCell.cs, Views/Cells/SignInJoinTableViewCell.cs, Views/Cells/StarRatingTableViewCell.cs, Views/Cells/StaySignedInTableViewCell.cs
namespace Ralmevik.Core.ViewModels.Base { }
// Views/Cells/StoreLocationTableViewCell.cs, Views/Cells/StoreStockTableViewCell.cs
namespace Ralmevik.Core.ViewModels.Cells.Base { }
// Views/Cells/ShippingMethodTableViewCell.cs, Views/Cells/ShippingMethodsTableViewCell.cs
namespace Ralmevik.Core.ViewModels.Cells.Checkout { }
// Views/Cells/StarRatingTableViewCell.cs
namespace Ralmevik.Core.ViewModels.Cells.HomeRow { }
// Views/Cells/SignInJoinTableViewCell.cs, Views/Cells/StaySignedInTableViewCell.cs
namespace Ralmevik.Core.ViewModels.Cells.Profile { }
// Views/Cells/ProductSearchViewCell.cs
namespace Ralmevik.Core.ViewModels.ItemListing { }
// Views/Cells/MessageTableViewCell.cs
namespace Ralmevik.Core.ViewModels.Items { }
// Views/Cells/MyPoolProfilesCollectionTableViewCell.cs
namespace Ralmevik.Core.ViewModels.Messages { }
// Views/Cells/TitleHeaderTableViewCell.cs
namespace Ralmevik.Core.ViewModels.Modal { }
// Views/Cells/OrderSummaryAddressTableViewCell.cs, Views/Cells/OrderSummaryAffirmPayTableViewCell.cs, Views/Cells/OrderSummaryAffirmTableViewCell.cs, Views/Cells/OrderSummaryContactHeaderTableViewCell.cs, Views/Cells/OrderSummaryPaymentMethodTableViewCell.cs
namespace Ralmevik.Core.ViewModels.Order { }
// Views/Cells/SubscriptionDetailTableViewCell.cs, Views/Cells/SubscriptionPaymentMethodTableViewCell.cs, Views/Cells/SubscriptionProductDetailTableViewCell.cs
namespace Ralmevik.Core.ViewModels.Orders { }
// Views/Cells/ReviewTableViewCell.cs
namespace Ralmevik.Core.ViewModels.ProductReviews { }
// Views/Cells/NeedHelpTableViewCell.cs, Views/Cells/NoticeTableViewCell.cs, Views/Cells/NotificationToggleTableViewCell.cs
namespace Ralmevik.Core.ViewModels.Settings { }
// Views/Cells/PickupPersonHeaderTableViewCell.cs, Views/Cells/PickupStatusProductTableViewCell.cs, Views/Cells/PickupStatusTableViewCell.cs
namespace Ralmevik.Core.ViewModels.Shopping { }
// Views/Cells/SubscriptionAddressTableViewCell.cs, Views/Cells/SubscriptionDetailTableViewCell.cs, Views/Cells/SubscriptionPaymentMethodTableViewCell.cs, Views/Cells/SubscriptionProductDetailTableViewCell.cs
namespace Ralmevik.Core.ViewModels.Subscriptions { }
// Views/Cells/SubscriptionDeliverFrequencyTableViewCell.cs, Views/Cells/SubscriptionDeliverOneTimeTableViewCell.cs
namespace Ralmevik.Core.ViewModels.Subscriptions.Cells.Deliver { }
// Views/Cells/SubscriptionLoginHeaderTableViewCell.cs
namespace Ralmevik.Core.ViewModels.Subscriptions.LogIn { }
// Views/Cells/FromRalmevikCollectionViewCell.cs, Views/Cells/FromRalmevikSectionTableViewCell.cs
namespace Ralmevik.Core.ViewModels.TabBar { }
// Views/Cells/CustomHorizontalSeparatorTableViewCell.cs
namespace Ralmevik.CustomerProfileLib.ViewModels { }
// Views/Cells/NewPaymentMethodTableViewCell.cs
namespace Ralmevik.DTO.Cart { }
// Views/Cells/ProductDetailHeaderTableViewCell.cs
namespace Ralmevik.DTO.Collections { }
// Views/Cells/AdvertisementCardTableViewCell.cs
namespace Ralmevik.DTO.Content { }
// Views/Cells/AdvertisementCardTableViewCell.cs
namespace Ralmevik.DTO.Content.MarketingTile { }
// Views/Cells/ApplyRewardsTableViewCell.cs
namespace Ralmevik.DTO.Enum { }
// Views/Cells/AdditionPickupPersonTableViewCell.cs, Views/Cells/AddressTableViewCell.cs
namespace Ralmevik.DTO.MetaResponses { }
// Views/Cells/ApplyRewardsTableViewCell.cs
namespace Ralmevik.DTO.Response.Profile { }
// Views/Cells/WaterTestChemicalHistoryViewController.cs
namespace Ralmevik.Events.Messages { }
// Views/Cells/WaterTestChemicalHistoryViewController.cs
namespace Ralmevik.Events.Messages.Misc { }
// Views/Cells/SubscriptionLoginHeaderTableViewCell.cs
namespace Ralmevik.Http.Services { }
// Views/Cells/SubscriptionPaymentMethodTableViewCell.cs, Views/Cells/SubscriptionProductDetailTableViewCell.cs
namespace Ralmevik.Models { }
// Views/Cells/EntryTableViewCell.cs
namespace Ralmevik.Resources { }
// Views/Cells/PerksTableViewCell.cs
namespace Ralmevik.Resources.Utils { }
// Views/Cells/PickupPersonHeaderTableViewCell.cs
namespace Ralmevik.Resources.iOS.Managers { }
// Views/Cells/CreditCardExpandableTableViewCell.cs, Views/Cells/CreditsTableViewCell.cs, Views/Cells/CustomerGiftCardTableViewCell.cs
namespace Ralmevik.SAL.Entities.Cart { }
// Views/Cells/CreditCardExpandableTableViewCell.cs, Views/Cells/CreditCardHeaderTableViewCell.cs, Views/Cells/CustomSearchBarTableViewCell.cs
namespace Ralmevik.SAL.Entities.Profile { }
// Views/Cells/CreditsTableViewCell.cs, Views/Cells/CustomHorizontalSeparatorTableViewCell.cs, Views/Cells/CustomerCareHeaderTableViewCell.cs, Views/Cells/CustomerGiftCardTableViewCell.cs
namespace Ralmevik.SAL.Services { }
// Views/Cells/ButtonTableViewCell.cs, Views/Cells/CartItemTableViewCell.cs
namespace Ralmevik.Utils { }
// Views/Cells/CartItemTableViewCell.cs
namespace Ralmevik.iOS.Adapter { }
// Views/Cells/MyPoolProfileCollectionViewCell.cs
namespace Ralmevik.iOS.Base.ViewModels { }
// Views/Cells/CartItemTableViewCell.cs
namespace Ralmevik.iOS.Configuration { }
// Views/Cells/SubscriptionProductDetailTableViewCell.cs
namespace Ralmevik.iOS.CustomViews { }
// Views/Cells/CreditCardExpandableTableViewCell.cs, Views/Cells/CreditCardHeaderTableViewCell.cs, Views/Cells/CreditsTableViewCell.cs, Views/Cells/CustomHorizontalSeparatorTableViewCell.cs, Views/Cells/CustomSearchBarTableViewCell.cs, Views/Cells/CustomerCareHeaderTableViewCell.cs, Views/Cells/CustomerGiftCardTableViewCell.cs
namespace Ralmevik.iOS.DataSource { }
// Views/Cells/ProductTableViewCell.cs, Views/Cells/PromoPriceTableViewCell.cs, Views/Cells/QuantityOptionTableViewCell.cs
namespace Ralmevik.iOS.DateTimeProvider { }
// Views/Cells/CreditsTableViewCell.cs, Views/Cells/CustomHorizontalSeparatorTableViewCell.cs, Views/Cells/CustomerGiftCardTableViewCell.cs
namespace Ralmevik.iOS.Filters { }
// Views/Cells/EntryCardTableViewCell.cs
namespace Ralmevik.iOS.Helper { }
// Views/Cells/OrderSummaryTermsAndConditionsTableViewCell.cs, Views/Cells/OrderSummaryTitleTableViewCell.cs, Views/Cells/OrderSummaryTotalTableViewCell.cs
namespace Ralmevik.iOS.Infrastructure { }
// Views/Cells/ProductDetailHeaderTableViewCell.cs
namespace Ralmevik.iOS.Input { }
// Views/Cells/ShippingMethodTableViewCell.cs, Views/Cells/SignInJoinTableViewCell.cs, Views/Cells/SimpleDropDownCollectionViewCell.cs, Views/Cells/StarRatingTableViewCell.cs, Views/Cells/StaySignedInTableViewCell.cs, Views/Cells/StoreLocationTableViewCell.cs, Views/Cells/StoreStockTableViewCell.cs
namespace Ralmevik.iOS.Lang { }
// Views/Cells/PerksTableViewCell.cs
namespace Ralmevik.iOS.Managers.PerksCard { }
// Views/Cells/NewPaymentMethodTableViewCell.cs
namespace Ralmevik.iOS.Monitoring.Diagnostics { }
// Views/Cells/DateDropdownTableViewCell.cs, Views/Cells/DropDownImageOptionTableViewCell.cs, Views/Cells/DropDownImageTableViewCell.cs, Views/Cells/DropDownTableViewCell.cs, Views/Cells/EmptyStateCollectionViewCell.cs
namespace Ralmevik.iOS.Settings { }
// Views/Cells/ProductCollectionTableViewCell.cs, Views/Cells/ProductCollectionViewCell.cs, Views/Cells/ProductDescriptionTableViewCell.cs, Views/Cells/ProductDetailHeaderTableViewCell.cs
namespace Ralmevik.iOS.Source { }
// Views/Cells/ProductDetailHeaderTableViewCell.cs
namespace Ralmevik.iOS.Source.Collections { }
// Views/Cells/ToggleCollectionTableViewCell.cs
namespace Ralmevik.iOS.Sources { }
// Views/Cells/SubscriptionDeliverFrequencyTableViewCell.cs
namespace Ralmevik.iOS.Theming { }
// Views/Cells/WaterTestChemicalHistoryViewController.cs
namespace Ralmevik.iOS.Tools.Helpers.Extensions { }
// Views/Cells/FromRalmevikCollectionViewCell.cs, Views/Cells/FromRalmevikSectionTableViewCell.cs, Views/Cells/FulfilmentOptionsTableViewCell.cs, Views/Cells/GiftCardDetailTableViewCell.cs, Views/Cells/ImageWithDescriptionTableViewCell.cs, Views/Cells/ManagePoolProfileSummaryViewCell.cs, Views/Cells/ManagePoolWaterTestTableViewCell.cs
namespace Ralmevik.iOS.Util { }
// Views/Cells/CollectionTableViewCell.cs
namespace Ralmevik.iOS.Utils { }
// Views/Cells/OrderShippingCustomerInfoTableViewCell.cs
namespace Ralmevik.iOS.Validators { }
// Views/Cells/SubscriptionLoginHeaderTableViewCell.cs
namespace Ralmevik.iOS.ValueConverters.Visibility { }
// Views/Cells/AccountDetailHeaderTableViewCell.cs, Views/Cells/AccountHeaderTableViewCell.cs
namespace Ralmevik.iOS.ViewModel.Account { }
// Views/Cells/AdditionPickupPersonTableViewCell.cs, Views/Cells/AddressTableViewCell.cs
namespace Ralmevik.iOS.ViewModel.Address { }
// Views/Cells/ABHGiftCardsTableViewCell.cs
namespace Ralmevik.iOS.ViewModel.LoyalityPoints { }
// Views/Cells/AddNewPaymentTableViewCell.cs
namespace Ralmevik.iOS.ViewModel.PaymentMethods { }
// Views/Cells/AlternateProductTableViewCell.cs
namespace Ralmevik.iOS.ViewModels.AlternatePrdoucts { }
// Views/Cells/AdvertisementCardTableViewCell.cs
namespace Ralmevik.iOS.ViewModels.BannerViewModels { }
// Views/Cells/AppliedPromoCodeTableViewCell.cs
namespace Ralmevik.iOS.ViewModels.Cart { }
// Views/Cells/CheckoutOrderSummaryTableViewCell.cs, Views/Cells/PoolSpecificationsTableViewCell.cs, Views/Cells/PoolTypeSelectionTableViewCell.cs, Views/Cells/PrivacyPolicyTableViewCell.cs, Views/Cells/ProductCollectionTableViewCell.cs, Views/Cells/ProductCollectionViewCell.cs, Views/Cells/ProductDescriptionTableViewCell.cs, Views/Cells/ProductDetailHeaderTableViewCell.cs, Views/Cells/ProductDetailsTableViewCell.cs
namespace Ralmevik.iOS.ViewModels.Cells { }
// Views/Cells/PasswordEntryTableViewCell.cs
namespace Ralmevik.iOS.ViewModels.Entries { }
// Views/Cells/TransactionTableViewCell.cs
namespace Ralmevik.iOS.ViewModels.RowData { }
// Views/Cells/TotalProductsTableViewCell.cs, Views/Cells/TreatmentDetailTableViewCell.cs
namespace Ralmevik.iOS.ViewModels.Templates { }
// Views/Cells/AdvertisementCardTableViewCell.cs
namespace Ralmevik.iOS.ViewModels.Tile { }
// Views/Cells/WaterTestChemicalHistoryViewController.cs
namespace Ralmevik.iOS.Views.Cells.WaterChemical { }
// Views/Cells/ProductDetailHeaderTableViewCell.cs
namespace Ralmevik.iOS.Views.Collections { }
// Views/Cells/AlternateProductTableViewCell.cs
namespace Ralmevik.iOS.Views.Fragments { }
// Views/Cells/BleDeviceTypeListTableViewCell.cs
namespace Ralmevik.iOS.Views.Fragments.BLE { }
// Views/Cells/AlternateProductTableViewCell.cs
namespace Ralmevik.iOS.Views.Fragments.Product { }
// Views/Cells/SelectedFilterTableViewCell.cs
namespace Ralmevik.iOS.Views.Layouts { }
// Views/Cells/OrderSummaryAffirmTableViewCell.cs, Views/Cells/OrderSummaryApplePayTableViewCell.cs
namespace Ralmevik.iOS.Views.Storyboard { }
