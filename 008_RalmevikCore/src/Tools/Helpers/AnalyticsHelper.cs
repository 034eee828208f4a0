/*
 * Holds the strings the app reports to analytics (event types, event names, parameter keys, UTM
 * campaign tags, screen names) and a fluent builder for sending events. Create wraps an
 * IAnalyticsService, an event name and a new parameter dictionary in a bundle. The SetParameter
 * overloads turn values into lowercased strings and store them under lowercased keys, and Send
 * passes the name and that dictionary to TrackEvent. Screens are named either by
 * GetHumanReadableName, through a fixed type-to-name table, or by LogScreen, with the bare type
 * name. Deep link URLs reduce to a keyword by ordered substring tests, and reminder settings
 * events are built from a ReminderType.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using Humanizer;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Core.ViewModels;
using Ralmevik.Core.ViewModels.Account;
using Ralmevik.Core.ViewModels.Checkout;
using Ralmevik.Core.ViewModels.Debug;
using Ralmevik.Core.ViewModels.Home;
using Ralmevik.Core.ViewModels.MyPool;
using Ralmevik.Core.ViewModels.Rewards;
using Ralmevik.Core.ViewModels.StoreLocator;
using Ralmevik.Core.ViewModels.WaterTesting;
using Ralmevik.Core.ViewModels.WaterTesting.AccuBlue;
using Ralmevik.Core.ViewModels.Shop;

namespace Ralmevik.Core.Tools.Helpers
{
    /// <summary>
    /// Nothing here changes static state after type initialization; the only mutable data is the
    /// dictionary inside each bundle that Create returns.
    /// </summary>
    public static class AnalyticsHelper
    {
        #region Analytics Event Types

        /// <summary>
        /// Event-type labels are const, so their values are compiled into calling code; the event
        /// names below are static readonly fields instead, read at run time.
        /// </summary>
        public const string ClickEvent = "Click";
        public const string SwipeEvent = "Swipe";
        public const string DeepLinkEvent = "DeepLink";
        public const string InAppLinkEvent = "InAppLink";
        public const string ExternalLinkEvent = "ExternalLink";

        #endregion

        #region Analytics Event Names

        /// <summary>
        /// Event names are lowercase snake_case strings passed as the eventName of Create or built
        /// into NotificationSettingsEvent. A field name and its string do not always match word for
        /// word (RewardsDetailEvent sends "rewards", PaymentMethodsEvent sends "payment_method"),
        /// so search by the string when tracing a reported event back to code.
        /// </summary>
        public static readonly string HomeCardPrimaryCtaEvent = "home_card_primary_cta";
        public static readonly string HomeCardSecondaryCtaEvent = "home_card_secondary_cta";

        /// <summary>
        /// Water test events: the SpinLite and Accublue variants are separate strings, so they are
        /// counted apart from the plain start and submit events.
        /// </summary>
        public static readonly string StartWaterTestEvent = "start_water_test";
        public static readonly string StartSpinLiteWaterTestEvent = "start_spin_lite_water_test";
        public static readonly string SubmitWaterTestEvent = "submit_water_test";
        public static readonly string SubmitAccublueWaterTestEvent = "submit_accublue_water_test";
        public static readonly string OnboardingPairDevice = "onboarding_pair_device";
        public static readonly string SignInEvent = "sign_in";
        public static readonly string CreateAccountEvent = "create_account";
        public static readonly string SpinLiteAccountCreatedEvent = "spin_lite_account_created";
        public static readonly string SpinLitePoolProfileCreated = "spin_lite_pool_profile_created";
        public static readonly string SolveCommonProblemsEvent = "solve_common_problems";
        public static readonly string TreatmentPlanEvent = "treatment_plan";
        public static readonly string TreatmentPlanDetailEvent = "treatment_plan_detail";
        public static readonly string WaterTestHistoryEvent = "water_test_history";

        /// <summary>
        /// Store locator events; DirectionsEvent sends "get_directions", not "directions".
        /// </summary>
        public static readonly string ShopStoreSelectorCta = "shop_store_selector_cta";
        public static readonly string StoreLocatorSearchEvent = "store_locator_search";
        public static readonly string StoreLocatorGeolocationEvent = "store_locator_geolocation";
        public static readonly string StoreLocatorMapEvent = "store_locator_map";
        public static readonly string StoreLocatorListEvent = "store_locator_list";
        public static readonly string StoreDetailsEvent = "store_details";
        public static readonly string SetMyStoreEvent = "set_my_store";
        public static readonly string RemoveMyStoreEvent = "remove_my_store";
        public static readonly string CallStoreEvent = "call_store";
        public static readonly string DirectionsEvent = "get_directions";
        public static readonly string MyStoreDetailsEvent = "my_store_details";

        /// <summary>
        /// The link events from ReturnPolicyEvent through SupplyChainActEvent each have a matching
        /// Contact_ entry in CampaignName and CampaignContent below.
        /// </summary>
        public static readonly string LegalAndTermsEvent = "legal_and_terms";
        public static readonly string CallCustomerServiceEvent = "call_customer_service";
        public static readonly string SendMessageEvent = "send_us_a_message";
        public static readonly string SendPerksMessageEvent = "send_us_a_message_perk";
        public static readonly string ReturnPolicyEvent = "return_policy";
        public static readonly string ServiceAndRepair = "service_and_repair";
        public static readonly string CheckOutWebsite = "check_out_website";
        public static readonly string PrivacyPolicyEvent = "privacy_security_policy";
        public static readonly string TermsConditionsEvent = "app_terms_conditions";
        public static readonly string RewardsTermsEvent = "rewards_terms_conditions";
        public static readonly string SupplyChainActEvent = "ca_supply_chain_act";

        public static readonly string LogoutEvent = "logout";

        public static readonly string RewardsAndDealsHomeEvent = "rewards_and_deals_home";
        public static readonly string PerksMemberDeals = "perks_member_deals";
        public static readonly string EditProfileEvent = "edit_profile";
        public static readonly string AddAddressEvent = "add_address";
        public static readonly string EditAddressEvet = "edit_address";

        public static readonly string RewardsDetailEvent = "rewards";
        public static readonly string ReminderNotificationSettingsEvent = "reminder_settings";
        public static readonly string PoolProfileEvent = "pool_profile";
        public static readonly string AddressBookEvent = "address_book";
        public static readonly string PaymentMethodsEvent = "payment_method";
        public static readonly string TransactionsEvent = "transactions";
        public static readonly string PerksTransactionsEvent = "perks_transactions";
        public static readonly string RewardInfoEvent = "reward_info";
        /// <summary>
        /// The pool profile actions put the verb last ("pool_profile_delete"), unlike most names
        /// here, which put it first.
        /// </summary>
        public static readonly string DeletePoolProfileEvent = "pool_profile_delete";
        public static readonly string EditPoolProfileEvent = "pool_profile_edit";
        public static readonly string CreatePoolProfileEvent = "pool_profile_create";
        public static readonly string TransactionsDetailEvent = "transactions_details";
        public static readonly string PerkTransactionsDetailEvent = "perk_transactions_details";

        /// <summary>
        /// Cart events distinguish where the cart was opened from: the home screen or right after
        /// adding an item.
        /// </summary>
        public static readonly string CartEmptyEvent = "cart_empty";
        public static readonly string OpenCartHomeEvent = "open_cart_home";
        public static readonly string OpenCartAfterAddedEvent = "open_cart_after_added";
        public static readonly string OpenShopEvent = "open_shop";

        public static readonly string AddToCartEvent = "add_to_cart";
        public static readonly string RemoveFromCart = "remove_from_cart";

        /// <summary>
        /// Rewards and member deals each have a parallel event for the list, the redeem barcode,
        /// the account barcode and the account tab.
        /// </summary>
        public static readonly string RewardListEvent = "reward_list";
        public static readonly string MemberDealListEvent = "member_deal_list";
        public static readonly string RedeemRewardBarcodeEvent = "redeem_reward_barcode";
        public static readonly string RedeemMemberDealBarcodeEvent = "redeem_member_deal_barcode";
        public static readonly string AccountRewardBarcodeEvent = "account_reward_barcode";
        public static readonly string AccountMemberDealBarcodeEvent = "account_member_deal_barcode";

        public static readonly string AccountRewardTabEvent = "account_reward_tab";
        public static readonly string AccountMemberDealTabEvent = "account_member_deal_tab";

        public static readonly string OnboardingHomeEvent = "onboarding_home";
        public static readonly string OnboardingShoppingCartEvent = "onboarding_shopping_cart";
        public static readonly string OnboardingRewardsAndDealsEvent = "onboarding_rewards_and_deals";
        public static readonly string OnboardingMaintenanceRemindersEvent = "onboarding_maintenance_reminders";

        /// <summary>
        /// One event per pool care tip; each has matching Pool_Care_Tips_ values in CampaignName
        /// and CampaignContent, which also hold a Store_Locator entry that has no event here.
        /// </summary>
        public static readonly string PoolCareTipsAlgaeEvent = "pool_care_tips_algae";
        public static readonly string PoolCareTipsCloudyWaterEvent = "pool_care_tips_cloudy_water";
        public static readonly string PoolCareTipsScaleAndStainEvent = "pool_care_tips_scale_and_stain";
        public static readonly string PoolCareTipsSelectingTheRightShockEvent = "pool_care_tips_selecting_the_right_shock";
        public static readonly string PoolCareTipsAfterARainStormEvent = "pool_care_tips_after_a_rain_storm";
        public static readonly string PoolCareTipsHurricanePreparednessEvent = "pool_care_tips_hurricane_preparedness";
        public static readonly string PoolCareTipsFreezingTemperaturesEvent = "pool_care_tips_freezing_temperatures";
        public static readonly string PoolCareTipsHotTubCareEvent = "pool_care_tips_hot_tub_care";

        //
        // Analytics Events for Maintenance Reminders
        //

        public static readonly string ReminderNotificationReceived = "reminder_notification_received";
        public static readonly string ChemicalHistoryViewDetailsClick = "chemical_history_view_details_click";
        public static readonly string ChemicalHistoryDatePickerEvent = "chemical_history_date_picker";

        public static readonly string CategoryEvent = "category_selected";

        /// <summary>
        /// The onboarding_new_* strings differ from the onboarding_* names above, so reports keep
        /// the two onboarding sets apart.
        /// </summary>
        public static readonly string OnboardingNewHome = "onboarding_new_home";
        public static readonly string OnboardingNewShopTab = "onboarding_new_shop_tab";
        public static readonly string OnboardingNewMyPool = "onboarding_new_my_pool";
        public static readonly string OnboardingNewAccount = "onboarding_new_account";

        public static readonly string PurchaseSuccess = "purchase_success";
        public static readonly string DownloadTpPdf = "download_tp_pdf";
        public static readonly string AddToCartTp = "add_to_cart_tp";
        public static readonly string WaterTestSelectPool = "watertest_selectpool";
        public static readonly string ManageAccount = "manage_account";
        public static readonly string AddToWallet = "add_to_wallet";
        public static readonly string OnboardingRewardsUpdate = "onboarding_rewards_update";
        public static readonly string CheckBalance = "check_balance";

        public static readonly string OnboardingProductDetail = "onboarding_product_detail";

        #endregion

        #region Analytics ViewModel types

        /// <summary>
        /// Maps a view model's exact runtime type to the screen name reported to analytics. Lookup
        /// is by exact type, so a subclass of a listed view model is not matched and falls back to
        /// its own class name. The values are free text with spaces and capitals, unlike the
        /// snake_case event names. Each type may appear only once: a duplicate typeof entry would
        /// make Add throw during type initialization, leaving the whole class unusable.
        /// </summary>
        private static readonly Dictionary<Type, string> ViewModelTypes = new Dictionary<Type, string>
        {
            {typeof(CreateAccountViewModel), "Create Account"},
            {typeof(EditPoolProfileViewModel), "Edit Pool Profile"},
            {typeof(EditProfileViewModel), "Edit Profile"},
            {typeof(ForgotPasswordViewModel), "Forgot Password"},
            {typeof(MaintenanceRemindersViewModel), "Reminder Notification Settings"},
            {typeof(PoolProfileListViewModel), "Pool Profile List"},
            {typeof(PushNotificationPrimerViewModel), "Push Notification Primer"},
            {typeof(ResetPasswordViewModel), "Reset Password"},
            {typeof(TransactionDetailsViewModel), "Transaction Detail"},
            {typeof(TransactionListViewModel), "Transaction List"},
            {typeof(SolveVisibleProblemsViewModel), "Solve Common Problems"},
            {typeof(LoginViewModel), "Login"},
            {typeof(PerksTabViewModel), "Perks Tab"},
            {typeof(LegalAndTermsViewModel), "Contact Tab"},
            {typeof(ShopTabViewModel), "Shop Tab"},
            {typeof(MyPoolTabViewModel), "My Pool Tab"},
            {typeof(HomeTabViewModel), "Home Tab"},
            {typeof(StoreLocatorTabViewModel), "Store Locator Tab"},
            {typeof(WaterTestHistoryListViewModel), "Water Test History"},
            {typeof(WaterTestInputViewModel), "Water Test Input"},
            {typeof(StoreDetailViewModel), "Store Detail"},
            {typeof(WaterTestSummaryViewModel), "Water Test Summary"},
            {typeof(WaterTestLoginViewModel), "Water Test Login"},
            {typeof(WaterTestingCreatePoolProfileViewModel), "Water Test Create Pool Profile"},
            {typeof(WaterTestCreateAccountViewModel), "Water Test Create Account"},
            {typeof(WaterTestChemicalInfoViewModel), "Water Test Chemical Info"},
            {typeof(TreatmentPlanViewModel), "Treatment Plan"},
            {typeof(TreatmentPlanDetailViewModel), "Treatment Plan Detail"},
            {typeof(LocationSuggestionsViewModel), "Location Suggestions"},
            {typeof(PoolVolumeCalculatorViewModel), "Pool Volume Calculator"},
            {typeof(EnvironmentListViewModel), "Environment Selection"},
            {typeof(BarcodeDetailViewModel), "Redeem Member Deal Detail"},
            {typeof(OnboardingViewModel), "Onboarding"},
            {typeof(WaterTestChemicalHistoryViewModel), "Water Test Chemical History"},
            {typeof(AddressSuggestionViewModel), "Address AutoComplete"},
            {typeof(ProductsListViewModel), "Products List"},
            {typeof(CartViewModel), "Cart"},
            {typeof(CheckoutLoginViewModel), "Checkout Login"},
            {typeof(OrderSummaryViewModel), "Order Summary"},
            {typeof(OrderConfirmationViewModel), "Order Confirmation"},
            {typeof(PaymentMethodsViewModel), "Payment Methods"},
            {typeof(ProductSearchViewModel), "Products Search"},
            {typeof(ProductDetailViewModel), "Product Detail"},
            {typeof(QuantityViewModel), "Produt Quantity Selection"},
            {typeof(AddPaymentMethodViewModel), "Add Payment Method"},
            {typeof(ReviewsListViewModel), "Reviews List"},
            {typeof(AddressListViewModel), "Address Book"},
            {typeof(AddOrEditAddressViewModel), "Add or Edit Address"},
            {typeof(CheckoutAddPaymentMethodViewModel), "Checkout Add Payment Method"},
            {typeof(CheckoutPaymentMethodsViewModel), "Checkout Payment Methods"},
            {typeof(CheckoutAddressListViewModel), "Checkout Address List"},
            {typeof(CheckoutAddOrEditAddressViewModel), "Checkout Add Address"},
            {typeof(ProductFilterViewModel), "Product Filter"},
            {typeof(NotificationSettingsViewModel), "Notification Settings"},
            {typeof(CheckoutRewardsListViewModel), "Rewards in Checkout"},
            {typeof(CheckoutMemberDealsListViewModel), "Member Deals in Checkout"},
            {typeof(TreatmentPlanPdfViewModel), "Download Treatment PDF"},
            { typeof(TreatmentPlanListViewModel), "View Treatment Plans History"},
            { typeof(WaterTestVisibleProblemsHistoryViewModel), "Water Test Visible Problems"},
            { typeof(ManageMyAccountViewModel), "Manage My Account"},
            { typeof(MemberDealListViewModel), "Member Deal List"},
            { typeof(PerksTransactionHistoryListViewModel), "Perks Transaction History List"},
            { typeof(PerkTransactionDetailListViewModel), "Perks Transaction Detail"},
            { typeof(SelectMyStoreLocatorViewModel), "Select My Store Locator"},
            { typeof(SpinLiteWaterTestLoginViewModel), "AccuBlue Home Login"},
            { typeof(SpinLiteWaterTestCreateAccountViewModel), "AccuBlue Home Create Account"},
            { typeof(SpinLiteCreatePoolProfileViewModel), "AccuBlue Home Create Pool Profile"},
            {typeof(SpinLiteWaterTestViewModel), "AccuBlue Home Water Test"},
            {typeof(AccuBlueOnboardingViewModel), "AccuBlue Home Onboarding"},
            {typeof(WaterlinkTestProgressViewModel), "AccuBlue Home Test Progress"},
            {typeof(AddNewGiftCardViewModel), "Add Gift Card"},
            {typeof(CheckBalanceViewModel), "Check Balance"},
            {typeof(PickupLocatorViewModel), "Pickup Locator"},
            {typeof(StorePickupViewModel), "Store Pickup"},
            {typeof(VisibleProblemsWaterTestViewModel), "Accublue Home Visible Problems"},
            {typeof(AssistantSettingsViewModel), "Voice Assistant Settings"},

        };

        #endregion
        #region Analytics ViewNames
        /// <summary>
        /// A screen name kept outside the ViewModelTypes table, written in the same title-case
        /// style as that table's values.
        /// </summary>
        public static class ViewNames
        {
            public const string NoConnectionView = "No Connection";
        }
        #endregion



        /// <summary>
        /// Builds a per-reminder settings event: Humanizer turns the enum member into words (or
        /// uses its Description attribute when one is present), and the result is lowercased. For
        /// example, a member named PoolFilter gives "reminder_settings_pool filter". Multi-word
        /// members therefore keep a space rather than an underscore.
        /// </summary>
        public static string NotificationSettingsEvent(ReminderType notification) =>
            $"{ReminderNotificationSettingsEvent}_{notification.Humanize().ToLower()}";

        /// <summary>
        /// Appends "_save" to the same name, so the example above becomes "reminder_settings_pool
        /// filter_save".
        /// </summary>
        public static string SaveNotificationSettingsEvent(ReminderType notification) =>
            NotificationSettingsEvent(notification) + "_save";

        #region Analytics Parameter Names

        /// <summary>
        /// Keys passed as the name argument of SetParameter. That method lowercases names, so two
        /// keys differing only in case would overwrite each other in one bundle.
        /// </summary>
        public static class ParameterNames
        {
            public const string Action = "action";
            public const string State = "state";
            public const string Url = "url";
            public const string DayOfWeek = "day_of_week";
            public const string Frequency = "frequency";
            public const string TimeOfDay = "time_of_day";
            public const string Enabled = "enabled";
            public const string Text = "text";
            public const string Background = "background";
            public const string Foreground = "foreground";
            public const string Launch = "launch";
            public const string Date = "date";
            public const string Type = "type";
            public const string Screen = "screen";
            public const string StoreId = "store_id";
            public const string Changed = "changed";
            public const string IsShopTab = "is_shop_tab";
            public const string Referer = "referer";
            public const string outOfStock = "oos";
            public const string Input = "input";
            public const string Authenticated = "authenticated";
            /// <summary>
            /// Set through SetParameter, this key and the next arrive at TrackEvent as
            /// "haspoolprofile" and "isdeviceonboarded".
            /// </summary>
            public const string HasPoolProfile = "hasPoolProfile";
            public const string IsDeviceOnboarded = "isDeviceOnboarded";
        }

        #endregion
        #region Analytics Parameter Campaign
        /// <summary>
        /// UTM query-parameter names, each class pairing its ParameterName with the values that go
        /// under it; this one carries the platform.
        /// </summary>
        public static class CampaignSource
        {
            public const string ParameterName = "utm_source";
            public const string Android = "android";
            public const string iOS = "ios";
        }

        public static class CampaignMedium
        {
            public const string ParameterName = "utm_medium";
            public const string App = "app";

        }

        /// <summary>
        /// The values are mixed case, but any value passed through SetParameter is lowercased, so
        /// Pool_Care_Tips_Algae would be sent as pool_care_tips_algae.
        /// </summary>
        public static class CampaignName
        {
            public const string ParameterName = "utm_campaign";
            public const string PoolCareTipsAlgae = "Pool_Care_Tips_Algae";
            public const string PoolCareTipsCloudyWater = "Pool_Care_Tips_Cloudy_Water";
            public const string PoolCareTipsScaleAndStain = "Pool_Care_Tips_Scale_and_Stain";
            public const string PoolCareTipsStoreLocator = "Pool_Care_Tips_Store_Locator";
            public const string PoolCareTipsSelectingTheRightShock = "Pool_Care_Tips_Selecting_the_Right_Shock";
            public const string PoolCareTipsAfterARainStorm = "Pool_Care_Tips_After_a_Rain_Storm";
            public const string PoolCareTipsHurricanePreparedness = "Pool_Care_Tips_Hurricane_Preparedness";
            public const string PoolCareTipsFreezingTemperatures = "Pool_Care_Tips_Freezing_Temperatures";
            public const string PoolCareTipsHotTubCare = "Pool_Care_Tips_Hot_Tub_Care";
            public const string ContactCheckOutOurWebsite = "Contact_Check_out_our_website";
            public const string ContactServiceAndRepair = "Contact_Service_and_repair";
            public const string ContactReturnPolicy = "Contact_Return_Policy";
            public const string ContactPrivacySecurityPolicies = "Contact_Privacy_Security_Policies";
            public const string ContactAppTermsConditions = "Contact_App_Terms_Conditions";
            public const string ContactRewardsTermsConditions = "Contact_Rewards_Terms_Conditions";
            public const string ContactCATranpsSupplyChain = "Contact_CA_Tranps_Supply_Chain";
            public const string HomeCart = "Home_Cart";
            public const string EmptyCartShopOnline = "Cart_Shop_Online";
            public const string PaymentMethod = "payment_method";
        }

        /// <summary>
        /// Only the parameter name is defined; no fixed term values exist here.
        /// </summary>
        public static class CampaignTerm
        {
            public const string ParameterName = "utm_term";
        }

        /// <summary>
        /// Most entries are the matching CampaignName value without its group prefix
        /// (Pool_Care_Tips_Algae becomes Algae, Contact_Return_Policy becomes Return_Policy). The
        /// exceptions are EmptyCartShopOnline, which adds "Empty_" instead, and ApplePay and
        /// CreditCard, which have no same-named CampaignName entry.
        /// </summary>
        public static class CampaignContent
        {
            public const string ParameterName = "utm_content";
            public const string PoolCareTipsAlgae = "Algae";
            public const string PoolCareTipsCloudyWater = "Cloudy_Water";
            public const string PoolCareTipsScaleAndStain = "Scale_and_Stain";
            public const string PoolCareTipsStoreLocator = "Store_Locator";
            public const string PoolCareTipsSelectingTheRightShock = "Selecting_the_Right_Shock";
            public const string PoolCareTipsAfterARainStorm = "After_a_Rain_Storm";
            public const string PoolCareTipsHurricanePreparedness = "Hurricane_Preparedness";
            public const string PoolCareTipsFreezingTemperatures = "Freezing_Temperatures";
            public const string PoolCareTipsHotTubCare = "Hot_Tub_Care";
            public const string ContactCheckOutOurWebsite = "Check_out_our_website";
            public const string ContactServiceAndRepair = "Service_and_repair";
            public const string ContactReturnPolicy = "Return_Policy";
            public const string ContactPrivacySecurityPolicies = "Privacy_Security_Policies";
            public const string ContactAppTermsConditions = "App_Terms_Conditions";
            public const string ContactRewardsTermsConditions = "Rewards_Terms_Conditions";
            public const string ContactCATranpsSupplyChain = "CA_Tranps_Supply_Chain";
            public const string HomeCart = "Cart";
            public const string EmptyCartShopOnline = "Empty_Cart_Shop_Online";
            public const string ApplePay = "apple_pay";
            public const string CreditCard = "credit_card";
        }

     #endregion

     

        #region Structure Helper Methods

        /// <summary>
        /// Returns the table name for the view model's exact runtime type, or the bare class name
        /// when the type is absent; an unlisted FooViewModel, for example, yields "FooViewModel".
        /// As an extension on INotifyPropertyChanged it accepts any bindable object, and a null
        /// viewModel throws NullReferenceException at GetType.
        /// </summary>
        public static string GetHumanReadableName(this INotifyPropertyChanged viewModel)
        {
            var vmType = viewModel.GetType();
            return ViewModelTypes.ContainsKey(vmType) ? ViewModelTypes[vmType] : vmType.Name;
        }

        /// <summary>
        /// Reduces a deep link URL to a short name using ordinal, case-sensitive substring tests
        /// tried in order; the first hit wins and no match returns an empty string. A null URL
        /// throws NullReferenceException.
        /// </summary>
        public static string GetEventNameForDeepLink(this string deepLinkUrl)
        {
            // Order matters. A URL holding several keywords takes the earliest one here, so a link
            // containing both "account" and "rewards" returns "account", and a keyword anywhere in
            // the string (host, path or query) counts. "product" is tested last because it is a
            // substring of "productcategory" and "productbrand"; testing it earlier would catch
            // both of those.
            if (deepLinkUrl.Contains("account")) return "account";
            else if (deepLinkUrl.Contains("storelocator")) return "storelocator";
            else if (deepLinkUrl.Contains("testwater")) return "testwater";
            else if (deepLinkUrl.Contains("contact")) return "contact";
            else if (deepLinkUrl.Contains("rewards")) return "rewards";
            else if (deepLinkUrl.Contains("poolcaretips")) return "poolcaretips";
            else if (deepLinkUrl.Contains("reminders")) return "reminders";
            else if (deepLinkUrl.Contains("productcategory")) return "productcategory";
            else if (deepLinkUrl.Contains("productbrand")) return "productbrand";
            else if (deepLinkUrl.Contains("product")) return "product";

            // Returns an empty string, not null, so the result can be compared or concatenated
            // without a null check.
            return string.Empty;
        }

        #endregion

        /// <summary>
        /// Tracks a screen under the name of its view model.
        /// </summary>
        public static void LogScreen<TViewModel>(this IAnalyticsService analyticsService)
            => analyticsService.TrackPage(typeof(TViewModel).Name);

        #region Analytics Bundle

        /// <summary>
        /// Starts a fluent event, returning a bundle that holds the service, the event name and a
        /// new empty dictionary with the default case-sensitive comparer. A null service fails here
        /// with ArgumentException rather than later in Send; the event name is stored as given,
        /// including null.
        /// </summary>
        public static IAnalyticsBundle Create(this IAnalyticsService analyticsService, string eventName)
        {
            if (analyticsService == null) throw new ArgumentException("analyticsService");
            return new AnalyticsBundle
            {
                AnalyticsService = analyticsService,
                EventName = eventName,
                Parameters = new Dictionary<string, string>()
            };
        }

        /// <summary>
        /// The view callers receive from Create. Parameters returns the live dictionary, so entries
        /// added to it directly skip the lowercasing that SetParameter applies.
        /// </summary>
        public interface IAnalyticsBundle
        {
            string EventName { get; }
            IAnalyticsService AnalyticsService { get; }
            Dictionary<string, string> Parameters { get; }
        }

        /// <summary>
        /// The setters are used by Create's object initializer; callers holding the interface see
        /// only the getters.
        /// </summary>
        private class AnalyticsBundle : IAnalyticsBundle
        {
            public string EventName { get; set; }
            public IAnalyticsService AnalyticsService { get; set; }
            public Dictionary<string, string> Parameters { get; set; }
        }

        /// <summary>
        /// Stores the pair with both name and value lowercased (current-culture ToLower),
        /// overwriting any earlier value under the same lowercased name, and returns the same
        /// bundle so calls can chain. For example, ("Screen", "Home Tab") stores "screen" as "home
        /// tab". A null value is stored as null; a null name throws NullReferenceException.
        /// </summary>
        public static IAnalyticsBundle SetParameter(this IAnalyticsBundle bundle, string name, string value)
        {
            bundle.Parameters[name.ToLower()] = value?.ToLower();
            return bundle;
        }

        /// <summary>
        /// Sends the enum member's name, lowercased here and again by the string overload. A
        /// [Flags] combination comes out as names joined by ", ", and a null value throws
        /// NullReferenceException.
        /// </summary>
        public static IAnalyticsBundle SetParameter(this IAnalyticsBundle bundle, string name, Enum value)
        {
            return bundle.SetParameter(name, value.ToString().ToLower());
        }

        /// <summary>
        /// Booleans are sent as "on" or "off", not "true" or "false".
        /// </summary>
        public static IAnalyticsBundle SetParameter(this IAnalyticsBundle bundle, string name, bool value)
        {
            return bundle.SetParameter(name, value ? "on" : "off");
        }

        /// <summary>
        /// Uses the sortable "s" pattern: year-month-day, a literal T, then 24-hour time, with no
        /// fractions or offset. Because the string overload lowercases values, the T arrives as
        /// "t". DateTime.Kind is not recorded, so UTC and local times look the same.
        /// </summary>
        public static IAnalyticsBundle SetParameter(this IAnalyticsBundle bundle, string name, DateTime value)
        {
            return bundle.SetParameter(name, value.ToString("s", CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Hands the event name and the bundle's own dictionary to TrackEvent. Nothing is cleared,
        /// so sending the same bundle again reports it again with its current parameters.
        /// </summary>
        public static void Send(this IAnalyticsBundle bundle)
        {
            bundle.AnalyticsService.TrackEvent(bundle.EventName, bundle.Parameters);
        }

        #endregion
    }
}
