/*
 * Maps each cell view-model type to an Android layout resource, so an MvvmCross recycler view can
 * choose the layout for each item it shows. The adapter first calls GetItemViewType with an item.
 * That method turns the item's runtime type into its position in ItemsLookup and caches the result
 * in a static dictionary. The adapter later passes that position back to GetItemLayoutId, which
 * returns the layout id to inflate. The view type is the list position, not the layout, so two
 * view models that share one layout still get separate view types. The lookup list and the cache
 * are static and shared by every selector instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralmevik.Core.ViewModels.Cells;
using Ralmevik.Core.ViewModels.StoreLocator;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;

namespace Ralmevik.Droid
{
    /// <summary>
    /// This  class simplifies the process of creating views with recycler view
    /// You can simply append the item template here if you need to make a new Item Template view
    /// Make sure you match the recycler item id the same as the one you define in ViewModel
    /// </summary>
    public class ItemTemplateSelector : IMvxTemplateSelector
    {
        /// <summary>
        /// Pairs one layout resource id with one view-model type. The Item carries no index of its
        /// own: its position in ItemsLookup becomes the recycler view type. Item does not override
        /// equality, so the IndexOf call in GetItemViewType finds an entry by reference, not by
        /// comparing its two values.
        /// </summary>
        protected class Item
        {
            /// <summary>
            /// Id value of the layout
            /// </summary>
            public int ItemTemplateId { get; set; }

            /// <summary>
            /// Type of the ViewModel (i.e. XXCellViewModel)
            /// </summary>
            public Type ViewModelType { get; set; }

            /// <summary>
            /// Stores both values as given and checks neither. A null view-model type would never
            /// equal an item's runtime type, so that entry could never be picked.
            /// </summary>
            public Item(int itemTemplateId, Type viewModelType)
            {
                ItemTemplateId = itemTemplateId;
                ViewModelType = viewModelType;
            }
        }

        /// <summary>
        /// List order defines the view types. Entry 0 (OrderSummaryContactHeaderCell) is view type
        /// 0, entry 1 (EntryCell with EntryCellViewModel) is 1, and entry 2 (EntryCell again, with
        /// PasswordEntryCellViewModel) is 2. Layouts repeat freely here, and each repeat gets its
        /// own view type. Items are matched by exact runtime type only, so a subclass of a listed
        /// view model needs its own entry. When a type appears in more than one entry, the earliest
        /// entry is the one used. Indices are worked out at run time from this list, so inserting
        /// an entry shifts the view type of every later entry. Within one run that is harmless,
        /// because nothing here stores them.
        /// </summary>
        protected static readonly IList<Item> ItemsLookup = new List<Item>
        {
            new Item(Resource.Layout.OrderSummaryContactHeaderCell, typeof(OrderSummaryContactHeaderCellViewModel)),
            new Item(Resource.Layout.EntryCell, typeof(EntryCellViewModel)),
            new Item(Resource.Layout.EntryCell, typeof(PasswordEntryCellViewModel)),
            new Item(Resource.Layout.ButtonCell, typeof(ButtonCellViewModel)),
            new Item(Resource.Layout.TextHeaderCell, typeof(TextHeaderCellViewModel)),
            new Item(Resource.Layout.PoolProfileListCell, typeof(PoolProfileListCellViewModel)),
            new Item(Resource.Layout.EmptyStateCell, typeof(EmptyStateCellViewModel)),
            new Item(Resource.Layout.WaterTestHistoryEmptyStateCellLayout, typeof(WaterTestHistoryEmptyStateViewModel)),
            new Item(Resource.Layout.PoolProfileHeaderCell, typeof(PoolProfileHeaderCellViewModel)),
            new Item(Resource.Layout.PoolSpecificationsCell, typeof(PoolSpecificationsCellViewModel)),
            new Item(Resource.Layout.PoolLocationCell, typeof(PoolLocationCellViewModel)),
            new Item(Resource.Layout.MessageCell, typeof(MessageCellViewModel)),
            new Item(Resource.Layout.DropDownCell, typeof(DropDownCellViewModel)),
            new Item(Resource.Layout.FormInfoCell, typeof(FormInfoCellViewModel)),
            new Item(Resource.Layout.PoolTypeSelectionCell, typeof(PoolTypeSelectionCellViewModel)),
            new Item(Resource.Layout.PoolTypeSelectionCell, typeof(PoolShapeSelectionCellViewModel)),
            new Item(Resource.Layout.EditFormHeaderCell, typeof(EditFormHeaderCellViewModel)),
            new Item(Resource.Layout.AccountHeaderCell, typeof(AccountHeaderCellViewModel)),
            new Item(Resource.Layout.IconCardCell, typeof(IconCardCellViewModel)),
            new Item(Resource.Layout.PasswordRequirementCell, typeof(PasswordRequirementCellViewModel)),
            new Item(Resource.Layout.ToggleCell, typeof(ToggleCellViewModel)),
            new Item(Resource.Layout.TransactionCell, typeof(TransactionCellViewModel)),
            new Item(Resource.Layout.CreateAccountHeaderCell,typeof(CreateAccountHeaderCellViewModel)),
            new Item(Resource.Layout.PrivacyPolicyCell, typeof(PrivacyPolicyCellViewModel)),
            new Item(Resource.Layout.RewardBarcodeCell, typeof(RewardBarcodeCellViewModel)),
            new Item(Resource.Layout.RewardBarcodeInfoCell, typeof(RewardBarcodeInfoCellViewModel)),
            new Item(Resource.Layout.RewardBarcodeHeaderCell, typeof(RewardBarcodeHeaderCellViewModel)),
            new Item(Resource.Layout.NotificationDisabledCell, typeof(NotificationDisabledCellViewModel)),
            new Item(Resource.Layout.ImageButtonCell, typeof(ImageButtonCellViewModel)),
            new Item(Resource.Layout.PlainTextCell, typeof(PlainTextCellViewModel)),
            new Item(Resource.Layout.PlainTextErrorCell, typeof(PlainTextErrorCellViewModel)),
            new Item(Resource.Layout.StoreCell, typeof(StoreCellViewModel)),
            new Item(Resource.Layout.SelectStoreCell, typeof(SelectStoreCellViewModel)),
            new Item(Resource.Layout.PickupStoreCell, typeof(PickupStoreCellViewModel)),
            new Item(Resource.Layout.HoursCell, typeof(HoursViewModel)),
            new Item(Resource.Layout.LocationSuggestionCell, typeof(LocationSuggestionCellViewModel)),
            new Item(Resource.Layout.StoreLocationCell, typeof(StoreLocationCellViewModel)),
            new Item(Resource.Layout.ContactStoreCell, typeof(ContactStoreCellViewModel)),
            new Item(Resource.Layout.HoursCollectionCell, typeof(HoursCollectionCellViewModel)),
            new Item(Resource.Layout.CustomerCareHeaderCell, typeof(CustomerCareHeaderCellViewModel)),
            new Item(Resource.Layout.MessageButtonCell, typeof(MessageButtonCellViewModel)),
            new Item(Resource.Layout.WaterTestCardCell, typeof(WaterTestCardCellViewModel)),
            new Item(Resource.Layout.WaterTestHistoryDateDropdownCell, typeof(WaterTestHistoryDateDropdownCellViewModel)),
            new Item(Resource.Layout.WaterTestingInputCell, typeof(WaterTestingInputCellViewModel)),
            new Item(Resource.Layout.TreatmentCell, typeof(TreatmentCellViewModel)),
            new Item(Resource.Layout.NeedHelpCell, typeof(NeedHelpCellViewModel)),
            new Item(Resource.Layout.WaterTestHistoryEmptyStateCellLayout, typeof(TreatmentPlanEmptyStateViewModel)),
            new Item(Resource.Layout.EntryNavigationCell, typeof(EntryNavigationCellViewModel)),
            new Item(Resource.Layout.WaterTestSummaryTimeCell, typeof(WaterTestSummaryHeaderCellViewModel)),
            new Item(Resource.Layout.ErrorCell, typeof(ErrorCellViewModel)),
            new Item(Resource.Layout.WaterTestSummaryCell, typeof(WaterTestSummaryCellViewModel)),
            new Item(Resource.Layout.TitleTextCell, typeof(TitleTextCellViewModel)),
            new Item(Resource.Layout.TreatmentDetailCell, typeof(TreatmentDetailCellViewModel)),
            new Item(Resource.Layout.SelectedPlainTextCell, typeof(SelectedPlainTextCellViewModel)),
            new Item(Resource.Layout.DebugInfoCell, typeof(DebugInfoCellViewModel)),
            new Item(Resource.Layout.TreatmentPlanDetailHeaderCell, typeof(TreatmentPlanDetailHeaderCellViewModel)),
            new Item(Resource.Layout.HomeGenericCell, typeof(HomeGenericCellViewModel)),
            new Item(Resource.Layout.HomeGuestCell, typeof(HomeGuestCellViewModel)),
            new Item(Resource.Layout.HomeNoWaterTestHistoryCell, typeof(HomeNoWaterTestHistoryCellViewModel)),
            new Item(Resource.Layout.HomeWelcomeHeaderCell, typeof(HomeWelcomeHeaderCellViewModel)),
            new Item(Resource.Layout.HomeScreenWaterTestCell, typeof(HomescreenWaterTestCellViewModel)),
            new Item(Resource.Layout.RedeemMainCell, typeof(RedeemMainCellViewModel)),
            new Item(Resource.Layout.MemberDealCheckoutCell, typeof(CheckoutMemberDealCellViewModel)),
            new Item(Resource.Layout.RewardActivityCell, typeof(CheckoutRewardsCellViewModel)),
            new Item(Resource.Layout.MemberDealCheckoutCell, typeof(MemberDealListCellViewModel)),
            new Item(Resource.Layout.RewardActivityCell, typeof(RewardListCellViewModel)),
            new Item(Resource.Layout.PageBannerCell, typeof(PageBannerViewModel)),
            new Item(Resource.Layout.RewardBarcodeDetailCell, typeof(RewardBarcodeDetailCellViewModel)),
            new Item(Resource.Layout.MemberDealCheckoutCell, typeof(MemberDealListCellViewModel)),
            new Item(Resource.Layout.RewardEmptyStateCell, typeof(RewardEmptyStateCellViewModel)),
            new Item(Resource.Layout.OnboardingHomeCell, typeof(OnboardingHomeCellViewModel)),
            new Item(Resource.Layout.OnboardingShoppingCartCell, typeof(OnboardingShoppingCartCellViewModel)),
            new Item(Resource.Layout.OnboardingRewardsAndDealsCell, typeof(OnboardingRewardsAndDealsCellViewModel)),
            new Item(Resource.Layout.OnboardingMaintenanceRemindersCell, typeof(OnboardingMaintenanceRemindersCellViewModel)),
            new Item(Resource.Layout.RemindersHeaderCell, typeof(RemindersHeaderCellViewModel)),
            new Item(Resource.Layout.ReminderNotificationSettingsCell, typeof(ReminderNotificationSettingsCellViewModel)),
            new Item(Resource.Layout.OnboardingChemicalHistoryCell, typeof(OnboardingChemicalHistoryCellViewModel)),
            new Item(Resource.Layout.WaterTestChemicalValueCell, typeof(WaterTestChemicalValueCellViewModel)),
            new Item(Resource.Layout.EmptyStateCell, typeof(LoggedOutEmptyStateCellViewModel)),
            new Item(Resource.Layout.LoggedOutHeaderCell, typeof(LoggedOutHeaderCellViewModel)),
            new Item(Resource.Layout.StaySignedInCell, typeof(StaySignedInCellViewModel)),
            new Item(Resource.Layout.ProductDetailHeaderCell, typeof(ProductDetailHeaderCellViewModel)),
            new Item(Resource.Layout.ImageCollectionViewCell, typeof(ImageCollectionViewCellViewModel)),
            new Item(Resource.Layout.CategoryCell, typeof(CategoryCellViewModel)),
            new Item(Resource.Layout.ProductCell, typeof(ProductCellViewModel)),
            new Item(Resource.Layout.QuantityOptionCell, typeof(QuantityOptionCellViewModel)),
            new Item(Resource.Layout.VariationOptionCell, typeof(VariationOptionCellViewModel)),
            new Item(Resource.Layout.VariationSelectionCell, typeof(VariationSelectionCellViewModel)),
            new Item(Resource.Layout.SuggestionCell, typeof(SuggestionCellViewModel)),
            new Item(Resource.Layout.SpecificationsCell, typeof(SpecificationsCellViewModel)),
            new Item(Resource.Layout.SpecificationCell, typeof(SpecificationCellViewModel)),
            new Item(Resource.Layout.QuantitySelectionCell, typeof(QuantitySelectionCellViewModel)),
            new Item(Resource.Layout.ProductDescriptionCell, typeof(ProductDescriptionCellViewModel)),
            new Item(Resource.Layout.TotalProductsCell, typeof(TotalProductsCellViewModel)),
            new Item(Resource.Layout.ReviewsNavigationCell, typeof(ReviewsNavigationCellViewModel)),
            new Item(Resource.Layout.LoadMoreCell, typeof(LoadMoreCellViewModel)),
            new Item(Resource.Layout.PageFetchErrorCell, typeof(PageFetchErrorCellViewModel)),
            new Item(Resource.Layout.PaymentMethodCell, typeof(PaymentMethodCellViewModel)),
            new Item(Resource.Layout.EntryCardCell, typeof(EntryCardCellViewModel)),
            new Item(Resource.Layout.EntryDatePickerCell, typeof(EntryDatePickerCellViewModel)),
            new Item(Resource.Layout.ReviewHeaderCell, typeof(ReviewsSummaryHeaderCellViewModel)),
            new Item(Resource.Layout.ReviewCell, typeof(ReviewCellViewModel)),
            new Item(Resource.Layout.ProductCollectionCell, typeof(CategoryCollectionCellViewModel)),
            new Item(Resource.Layout.AddressCell, typeof(AddressCellViewModel)),
            new Item(Resource.Layout.OrderSummaryPaymentMethodCell, typeof(OrderSummaryPaymentMethodCellViewModel)),
            new Item(Resource.Layout.OrderSummaryAddressCell, typeof(OrderSummaryAddressCellViewModel)),
            new Item(Resource.Layout.CartProductCell, typeof(CartProductCellViewModel)),
            new Item(Resource.Layout.CartProductCell, typeof(TransactionProductCellViewModel)),
            new Item(Resource.Layout.PromoCodeCell, typeof(PromoCodeCellViewModel)),
            new Item(Resource.Layout.AppliedPromoCodeCell, typeof(AppliedPromoCodeCellViewModel)),
            new Item(Resource.Layout.OrderSummaryTotalCell, typeof(OrderSummaryTotalCellViewModel)),
            new Item(Resource.Layout.MultiSelectExpandableRefinementCell, typeof(MultiSelectExpandableRefinementCellViewModel)),
            new Item(Resource.Layout.MultiSelectExpandableRefinementCell, typeof(SingleSelectExpandablePriceCellViewModel)),
            new Item(Resource.Layout.MultiSelectExpandableRefinementCell, typeof(SingleSelectExpandableSortCellViewModel)),
            new Item(Resource.Layout.WithCheckSearchRefinementCell, typeof(PriceSelectionCellViewModel)),
            new Item(Resource.Layout.WithCheckSearchRefinementCell, typeof(SortSelectionCellViewModel)),
            new Item(Resource.Layout.WithCheckSearchRefinementCell, typeof(RefinementSelectionCellViewModel)),
            new Item(Resource.Layout.OrderSummaryTermsAndConditionsCell, typeof(OrderSummaryTermsAndConditionsCellViewModel)),
            new Item(Resource.Layout.ShippingMethodsCell, typeof(ShippingMethodsCellViewModel)),
            new Item(Resource.Layout.ShippingMethodCell, typeof(ShippingMethodCellViewModel)),
            new Item(Resource.Layout.CheckoutLoginTitleCell, typeof(CheckoutLoginTitleCellViewModel)),
            new Item(Resource.Layout.CheckoutPlainTextCell, typeof(CheckoutPlainTextCellViewModel)),
            new Item(Resource.Layout.CreateYourPoolProfileCell, typeof(CreateYourPoolProfileCellViewModel)),
            new Item(Resource.Layout.PoolProfilesDropdownCell, typeof(PoolProfilesDropdownCellViewModel)),
            new Item(Resource.Layout.OrderConfirmationHeaderCell, typeof(OrderConfirmationHeaderCellViewModel)),
            new Item(Resource.Layout.OrderConfirmationPaymentDetailCell, typeof(OrderConfirmationPaymentDetailCellViewModel)),
            new Item(Resource.Layout.OrderConfirmationPaymentDetailCell, typeof(OrderConfirmationAddressDetailCellViewModel)),
            new Item(Resource.Layout.LeftAlignTitleSubtitleButtonCell, typeof(LeftAlignTitleSubtitleButtonCellViewModel)),
            new Item(Resource.Layout.PlainTextWithDetailsImageCell, typeof(PlainTextWithDetailsImageCellViewModel)),
            new Item(Resource.Layout.RecentlyPreviouslyPurchasedCell, typeof(RecentlyPurchasedCellViewModel)),
            new Item(Resource.Layout.PurchasedProductCell, typeof(PurchasedProductCellViewModel)),
            new Item(Resource.Layout.NotificationToggleCell, typeof(NotificationToggleCellViewModel)),
            new Item(Resource.Layout.AlternateProductCell, typeof(AlternateProductCellViewModel)),
            new Item(Resource.Layout.BestSellerCell, typeof(BestSellerCellViewModel)),
            new Item(Resource.Layout.TitleButtonCell, typeof(TitleButtonCellViewModel)),
            new Item(Resource.Layout.RoundedTitleButtonCell, typeof(RoundedTitleButtonCellViewModel)),
            new Item(Resource.Layout.PasswordResetPromptCell, typeof(PasswordResetPromptCellViewModel)),
            new Item(Resource.Layout.TreatmentPlanPdfCell, typeof(TreatmentPlanPdfCellViewModel)),
            new Item(Resource.Layout.VisibleAlgaeCell, typeof(VisibleAlgaeCellViewModel)),
            new Item(Resource.Layout.ToggleCollectionCell, typeof(ToggleCollectionCellViewModel)),
            new Item(Resource.Layout.ToggleButtonCell, typeof(ToggleButtonCellViewModel)),
            new Item(Resource.Layout.DateDropdownCell, typeof(DateDropdownCellViewModel)),
            new Item(Resource.Layout.CheckBoxedCell, typeof(ReportedProblemsCellViewModel)),
            new Item(Resource.Layout.PerksCell, typeof(PerksCellViewModel)),
            new Item(Resource.Layout.CheckoutAvailableRewardCell, typeof(CheckoutAvailableRewardsCellViewModel)),
            new Item(Resource.Layout.ApplyRewardCell, typeof(ApplyRewardsCellViewModel)),
            new Item(Resource.Layout.PerksTransactionCell, typeof(PerksTransactionCellViewModel)),
            new Item(Resource.Layout.PerkTransactionDetailCell, typeof(PerkTransactionDetailCellViewModel)),
            new Item(Resource.Layout.PerkDetailDisclaimerCell, typeof(PerkDetailDisclaimerCellViewModel)),
            new Item(Resource.Layout.FulfilmentOptionsCell, typeof(FulfilmentOptionsCellViewModel)),
            new Item(Resource.Layout.PickupStatusCell, typeof(PickupStatusCellViewModel)),
            new Item(Resource.Layout.PickupPersonHeaderCell, typeof(PickupPersonHeaderCellViewModel)),
            new Item(Resource.Layout.OrderDetailsCartProductCell, typeof(OrderDetailsCartProductCellViewModel)),
            new Item(Resource.Layout.ReviewPickupPersonCell, typeof(ReviewPickupPersonCellViewModel)),
            new Item(Resource.Layout.CustomHorizontalSeparatorCell, typeof(CustomHorizontalSeparatorViewModel)),
            new Item(Resource.Layout.StoreStockCell, typeof(StoreStockCellViewModel)),
            new Item(Resource.Layout.GiftCardDetailCell, typeof(GiftCardDetailCellViewModel)),
            new Item(Resource.Layout.GiftCardCell, typeof(GiftCardCellViewModel)),
            new Item(Resource.Layout.CustomHorizontalSeparatorCell, typeof(CustomHorizontalSeparatorViewModel)),
            new Item(Resource.Layout.ApplyGiftCardCell, typeof(ApplyGiftCardCellViewModel)),
            new Item(Resource.Layout.WaterLinkConnectionStatusCell, typeof(WaterLinkConnectionStatusCellViewModel)),
            new Item(Resource.Layout.RoundedTextHeaderCell, typeof(RoundedTextHeaderCellViewModel)),
            new Item(Resource.Layout.OrderSummaryAffirmPaymentCell, typeof(OrderSummaryAffirmPaymentCellViewModel)),
            new Item(Resource.Layout.OrderSummaryTitleCell, typeof(OrderSummaryTitleCellViewModel)),
            new Item(Resource.Layout.MarginedTextHeaderCell, typeof(MarginedTextHeaderCellViewModel)),
            new Item(Resource.Layout.NoticeCell, typeof(NoticeCellViewModel)),
            new Item(Resource.Layout.RoundedTitleTextCell, typeof(RoundedTitleTextCellViewModel)),
            new Item(Resource.Layout.WaterTestQualityScoreCell, typeof(WaterTestQualityScoreCellViewModel)),
            new Item(Resource.Layout.IconCardCell, typeof(TextRightArrowCellViewModel)),
            new Item(Resource.Layout.ButtonCell, typeof(TextCenterCellViewModel)),
            new Item(Resource.Layout.LabelButtonCell, typeof(LabelButtonCellViewModel)),
            new Item(Resource.Layout.StoreDetailHeaderCell, typeof(StoreDetailHeaderCellViewModel))
        };

        /// <summary>
        /// Maps an exact runtime type to its index in ItemsLookup. It is filled lazily by
        /// GetItemViewType and shared across all selector instances because it is static. Entries
        /// are never removed or refreshed, so a cached index stays right only while ItemsLookup
        /// keeps its order. Nothing in this class changes that order after type initialization.
        /// </summary>
        private static readonly Dictionary<Type, int> _indexLookupCache;

        /// <summary>
        /// Static field initializers run before this body, so ItemsLookup is already built when the
        /// empty cache is created. Both exist before any instance method can run a lookup.
        /// </summary>
        static ItemTemplateSelector()
        {
            _indexLookupCache = new Dictionary<Type, int>();
        }


        public int ItemTemplateId { get; set; }

        /// <summary>
        /// Receives a view type earlier returned by GetItemViewType and gives back the layout
        /// resource to inflate for it. Example: view type 3 reads ItemsLookup[3] and returns
        /// ButtonCell; view type 2 returns EntryCell, the same layout as view type 1.
        /// </summary>
        public virtual int GetItemLayoutId(int fromViewType)
        {
            // A value larger than the number of entries is not read as a position. It is taken to
            // be a layout resource id already and returned unchanged. Values from 0 up to the list
            // size are read as positions below.
            if (fromViewType > ItemsLookup.Count)
            {
                //item id is template id;
                return fromViewType;
            }

            // Reads the layout of the entry at that position. A negative view type makes the List
            // indexer throw ArgumentOutOfRangeException.
            return ItemsLookup[fromViewType].ItemTemplateId;
        }

        /// <summary>
        /// Called by the adapter for each item to get its view type. It returns the index of the
        /// first ItemsLookup entry whose ViewModelType equals the item's runtime type. Example: a
        /// PasswordEntryCellViewModel resolves to 2. It then inflates the EntryCell layout, like
        /// EntryCellViewModel at 1, but RecyclerView keeps a separate pool of recycled views for
        /// each view type.
        /// </summary>
        public virtual int GetItemViewType(object forItemObject)
        {
            // GetType on a null item throws NullReferenceException. Using the runtime type means
            // an instance of a class derived from a listed view model does not match the entry for
            // its base class.
            var forItemModelType = forItemObject.GetType();
            // Only the first call for each type pays for the two linear scans. Every later call
            // for that type is a single dictionary read.
            if (!_indexLookupCache.ContainsKey(forItemModelType))
            {
                // First walks the list and returns the earliest matching Item. IndexOf then finds
                // that same object by reference and gives its position. For a type listed twice,
                // such as MemberDealListCellViewModel, this yields the earlier index. If no entry
                // matches, First throws InvalidOperationException before anything is cached, so
                // each later call for that type throws again.
                _indexLookupCache[forItemModelType] = ItemsLookup.IndexOf(ItemsLookup.First(item => item.ViewModelType == forItemModelType));
            }

            // Returns the cached position, which GetItemLayoutId later turns back into a layout
            // id.
            return _indexLookupCache[forItemModelType];
        }
    }
}
