/*
 * Lists image resource names as string constants, so callers use a compile-checked field instead
 * of a loose literal. Every value is spelled exactly like its field name, but only the value
 * matters at run time. Renaming a field leaves lookups untouched, while editing a value changes
 * which resource is requested. Names start with either ic_ or img_, and several come as pairs or
 * variants that differ only in a suffix such as _on/_off or _red. The list is not sorted, so
 * search by value before adding an entry.
 */
namespace Ralmevik.Core.Tools.Constants
{
    /// <summary>
    /// Members are const, so each value is copied at compile time into every assembly that reads
    /// it. After a value changes, those assemblies must be rebuilt to see it.
    /// </summary>
    public static class ImageNames
    {
        /// <summary>
        /// _off and _on name two separate resources for one picture. Nothing here ties a pair
        /// together, so code that swaps between them has to use both constants and keep them in
        /// step.
        /// </summary>
        public const string ic_account_off            = "ic_account_off";
        public const string ic_account_on             = "ic_account_on";
        public const string ic_calendar_toolbar       = "ic_calendar_toolbar";
        public const string ic_barcode                = "ic_barcode";
        public const string ic_calculatevolume        = "ic_calculatevolume";
        /// <summary>
        /// ic_chevronright and ic_chevron_right_black differ in underscores as well as in suffix.
        /// Spelling follows each value exactly, not a shared pattern, so copy a name rather than
        /// rebuild it from parts.
        /// </summary>
        public const string ic_chevronright           = "ic_chevronright";
        public const string ic_chevron_right_black    = "ic_chevron_right_black";
        public const string ic_arrow_diagonal_up_right = "ic_arrow_diagonal_up_right";
        public const string ic_close                  = "ic_close";
        public const string ic_contactoff             = "ic_contactoff";
        public const string ic_contacton              = "ic_contacton";
        public const string ic_customercare           = "ic_customercare";
        public const string ic_edit                   = "ic_edit";
        /// <summary>
        /// ic_graycheck and ic_greencheck are separate resources, as are ic_graystar here and the
        /// star set further down.
        /// </summary>
        public const string ic_graycheck              = "ic_graycheck";
        public const string ic_graystar               = "ic_graystar";
        public const string ic_greencheck             = "ic_greencheck";
        public const string ic_home_off               = "ic_home_off";
        public const string ic_home_on                = "ic_home_on";
        /// <summary>
        /// The shop pair lists _on before _off, the reverse of the home pair above. Member order in
        /// a constants class has no effect; only the values count.
        /// </summary>
        public const string ic_shop_on                = "ic_shop_on";
        public const string ic_shop_off               = "ic_shop_off";
        /// <summary>
        /// ic_my_pool_* separates words with underscores, while neighbours such as ic_mystorepin
        /// run them together, and both styles occur throughout.
        /// </summary>
        public const string ic_my_pool_on             = "ic_my_pool_on";
        public const string ic_my_pool_off            = "ic_my_pool_off";
        public const string ic_info                   = "ic_info";
        public const string ic_infoiconrewards        = "ic_infoiconrewards";
        public const string ic_locations_off          = "ic_locations_off";
        public const string ic_locations_on           = "ic_locations_on";
        public const string ic_messageenvelope        = "ic_messageenvelope";
        public const string ic_mystorecustomercare    = "ic_mystorecustomercare";
        public const string ic_mystorepin             = "ic_mystorepin";
        public const string ic_mystorestar            = "ic_mystorestar";
        public const string ic_notificationalarm      = "ic_notificationalarm";
        public const string ic_notificationsdisabled  = "ic_notificationsdisabled";
        public const string ic_notificationsettings   = "ic_notificationsettings";
        public const string ic_personalizedoffers     = "ic_personalizedoffers";
        public const string ic_phone                  = "ic_phone";
        public const string ic_poolprofile            = "ic_poolprofile";
        public const string ic_poolspa                = "ic_poolspa";
        public const string ic_pooltips               = "ic_pooltips";
        public const string ic_problemfound           = "ic_problemfound";
        public const string ic_problemred             = "ic_problemred";
        public const string ic_blankproduct           = "ic_blankproduct";
        public const string ic_qualityproducts        = "ic_qualityproducts";
        /// <summary>
        /// The checked and unchecked radio names differ only by un, and the checkbox pair further
        /// down follows the same form.
        /// </summary>
        public const string ic_radio_button_checked   = "ic_radio_button_checked";
        public const string ic_radio_button_unchecked = "ic_radio_button_unchecked";
        public const string ic_rewards_account        = "ic_rewards_account";
        public const string ic_user_48                = "ic_user_48";
        public const string ic_rewards                = "ic_rewards";
        public const string ic_offers                 = "ic_offers";
        public const string ic_roundpool              = "ic_roundpool";
        public const string ic_spaonly                = "ic_spaonly";
        public const string ic_search                 = "ic_search";
        public const string ic_storehours             = "ic_storehours";
        /// <summary>
        /// ic_testwater here and ic_test_water further down are different strings and therefore
        /// different resources. ic_watertestblue is a third, separate name.
        /// </summary>
        public const string ic_testwater              = "ic_testwater";
        public const string ic_watertestblue          = "ic_watertestblue";
        /// <summary>
        /// ic_chevrondown/ic_chevronup are independent of ic_chevronclose/ic_chevronopen and of
        /// ic_expanddown/ic_seelessup below. None of these constants aliases another, so pick the
        /// exact one the view needs.
        /// </summary>
        public const string ic_chevrondown            = "ic_chevrondown";
        public const string ic_chevronup              = "ic_chevronup";
        /// <summary>
        /// img_ entries start here, but ic_ entries resume after img_watertest, so the list is
        /// grouped neither by prefix nor alphabetically.
        /// </summary>
        public const string img_accountheader         = "img_accountheader";
        public const string img_algaebtn              = "img_algaebtn";
        public const string img_barcodebtn            = "img_barcodebtn";
        public const string img_beakersummary         = "img_beakersummary";
        public const string img_bluelogo              = "img_bluelogo";
        public const string img_cloudywaterbtn        = "img_cloudywaterbtn";
        public const string img_comboprofileheader    = "img_comboprofileheader";
        public const string img_customercarebkg       = "img_customercarebkg";
        public const string img_emptypool             = "img_emptypool";
        public const string img_getdirections         = "img_getdirections";
        public const string img_gpstarget             = "img_gpstarget";
        public const string img_headerbkg01           = "img_headerbkg01";
        public const string img_pooloval              = "img_pooloval";
        public const string img_poolprofileheader     = "img_poolprofileheader";
        public const string img_poolwhisperer         = "img_poolwhisperer";
        public const string img_rectpool              = "img_rectpool";
        /// <summary>
        /// These are numbered 01 to 06 with a leading zero. Code that forms one of these names from
        /// a number must pad it to two digits: 3 gives img_rewardbenefit03, not img_rewardbenefit3.
        /// </summary>
        public const string img_rewardbenefit01       = "img_rewardbenefit01";
        public const string img_rewardbenefit02       = "img_rewardbenefit02";
        public const string img_rewardbenefit03       = "img_rewardbenefit03";
        public const string img_rewardbenefit04       = "img_rewardbenefit04";
        public const string img_rewardbenefit05       = "img_rewardbenefit05";
        public const string img_rewardbenefit06       = "img_rewardbenefit06";
        public const string img_rewardscard           = "img_rewardscard";
        public const string img_rewardsbox            = "img_rewardsbox";
        public const string img_scalestainbtn         = "img_scalestainbtn";
        public const string img_signup                = "img_signup";
        public const string img_spaprofileheader      = "img_spaprofileheader";
        public const string img_storepin              = "img_storepin";
        public const string img_watertest             = "img_watertest";
        public const string ic_chevronclose           = "ic_chevronclose";
        public const string ic_chevronopen            = "ic_chevronopen";
        /// <summary>
        /// ic_cart and ic_cartcheck are distinct from the ic_cartob and img_cartob names further
        /// down.
        /// </summary>
        public const string ic_cart                   = "ic_cart";
        public const string ic_cartcheck              = "ic_cartcheck";
        public const string ic_expanddown             = "ic_expanddown";
        public const string ic_seelessup              = "ic_seelessup";
        public const string img_memberdealtag         = "img_memberdealtag";
        public const string img_emptydeals            = "img_emptydeals";
        public const string img_emptyrewards          = "img_emptyrewards";
        /// <summary>
        /// img_emptydeals, img_emptyrewards and img_emptycart follow the img_empty pattern already
        /// used by img_emptypool above.
        /// </summary>
        public const string img_emptycart             = "img_emptycart";
        public const string img_placementimage        = "img_placementimage";
        public const string img_cartadded             = "img_cartadded";
        // Onboarding
        public const string ic_bulbob                 = "ic_bulbob";
        public const string ic_cartob                 = "ic_cartob";
        /// <summary>
        /// ic_cartob_dblue and ic_cartob_red are variants of ic_cartob, marked only by a suffix
        /// after the base name.
        /// </summary>
        public const string ic_cartob_dblue           = "ic_cartob_dblue";
        public const string ic_cartob_red             = "ic_cartob_red";
        public const string ic_dollarob               = "ic_dollarob";
        public const string ic_testob                 = "ic_testob";
        public const string img_cartob                = "img_cartob";
        public const string img_dealsob               = "img_dealsob";
        public const string img_homeob                = "img_homeob";
        /// <summary>
        /// From ic_swan on, the names no longer end in ob, though ic_moneyob and others below do
        /// again. The Onboarding heading therefore does not mark where such names end.
        /// </summary>
        public const string ic_swan                   = "ic_swan";
        /// <summary>
        /// ic_passwordshow and ic_passwordhide form a pair in the same way as the radio and
        /// checkbox names.
        /// </summary>
        public const string ic_passwordshow           = "ic_passwordshow";
        public const string ic_passwordhide           = "ic_passwordhide";
        public const string ic_face                   = "ic_face";
        public const string ic_fingerprint            = "ic_fingerprint";
        public const string img_no_category           = "img_no_category";
        /// <summary>
        /// Full, empty and half stars are three resources; ic_star and ic_graystar elsewhere are
        /// further, separate names.
        /// </summary>
        public const string ic_star_full              = "ic_star_full";
        public const string ic_star_empty             = "ic_star_empty";
        public const string ic_star_half              = "ic_star_half";
        public const string ic_amex                   = "ic_amex";
        public const string ic_visa                   = "ic_visa";
        public const string ic_mastercard             = "ic_mastercard";
        public const string ic_discover               = "ic_discover";
        public const string ic_applepay               = "ic_applepay";
        public const string ic_ralmevikgc              = "ic_ralmevikgc";
        public const string ic_placeholdercard        = "ic_placeholdercard";
        /// <summary>
        /// From here many names use underscores between words, unlike earlier ones such as
        /// ic_customercare, so follow each value as written.
        /// </summary>
        public const string ic_account_profile        = "ic_account_profile";
        public const string ic_shipping_address       = "ic_shipping_address";
        public const string ic_payment_method         = "ic_payment_method";
        public const string ic_transaction_history    = "ic_transaction_history";
        public const string ic_call                   = "ic_call";
        public const string ic_message                = "ic_message";
        public const string ic_service_repair         = "ic_service_repair";
        public const string ic_legal                  = "ic_legal";
        /// <summary>
        /// ic_back_azure puts a colour word in its suffix, as ic_chevron_right_black does.
        /// </summary>
        public const string ic_back_azure             = "ic_back_azure";
        public const string ic_checkbox_checked       = "ic_checkbox_checked";
        public const string ic_checkbox_unchecked     = "ic_checkbox_unchecked";
        public const string ic_test_water             = "ic_test_water";
        public const string ic_pool_history           = "ic_pool_history";
        public const string ic_pool_care_tip          = "ic_pool_care_tip";
        public const string img_best_sellers          = "img_best_sellers";
        /// <summary>
        /// img_newhomeob, img_shoptabob, img_mypoolob and img_accountob are separate from
        /// img_homeob and img_cartob above, and all stay defined side by side.
        /// </summary>
        public const string img_newhomeob             = "img_newhomeob";
        public const string img_shoptabob             = "img_shoptabob";
        public const string img_mypoolob              = "img_mypoolob";
        public const string img_accountob             = "img_accountob";
        public const string ic_appcat                 = "ic_appcat";
        public const string ic_compass                = "ic_compass";
        public const string ic_star                   = "ic_star";
        public const string ic_moneyob                = "ic_moneyob";
        public const string ic_poolob                 = "ic_poolob";
        public const string ic_poolhistob             = "ic_poolhistob";
        public const string ic_chemob                 = "ic_chemob";
        public const string ic_addressob              = "ic_addressob";
        public const string ic_pdf                    = "ic_pdf";
        public const string ic_share                  = "ic_share";
        public const string ic_saver                  = "ic_saver";
        public const string img_onboardperks          = "img_onboardperks";
        public const string ic_perksrewards           = "ic_perksrewards";
        /// <summary>
        /// ic_perksaccount_on and _off keep the _on/_off suffix rule used by the pairs at the top
        /// of the list.
        /// </summary>
        public const string ic_perksaccount_on        = "ic_perksaccount_on";
        public const string ic_perksaccount_off       = "ic_perksaccount_off";
        public const string ic_perksrewardshistory    = "ic_perksrewardshistory";
        public const string img_productdetailob       = "img_productdetailob";
        /// <summary>
        /// img_cardwavesbkg and its _red variant are two resources; which one appears is decided
        /// wherever these constants are read.
        /// </summary>
        public const string img_cardwavesbkg          = "img_cardwavesbkg";
        public const string img_cardwavesbkg_red      = "img_cardwavesbkg_red";
    }
}
