/*
 * Enumerations whose EnumMember labels, mostly lowercase snake_case, are what StringEnumConverter
 * writes and reads, so JSON carries words such as "fixed_price" instead of numbers. Member
 * spellings often differ from the labels, e.g. Crosssell for "cross_sell". Most enums start at 1
 * and leave 0 undefined, while ConfirmationStatusEnum, ExportStatusEnum, OrderStatusEnum,
 * PaymentStatusEnum and SortOrderEnum start at 0, so their default value is a real member.
 * GenderEnum has no converter attribute, and the file ends with an interface for types exposing a
 * customer payment instrument.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace Ralmevik.DTO.Salesforce
{
    /// <summary>
    /// Guest is 1, so values run 1 to 4; default(AuthRequestTypeEnum), which is 0, matches no
    /// member.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum AuthRequestTypeEnum
    {
        [EnumMember(Value = "guest")]
        Guest = 1,
        [EnumMember(Value = "credentials")]
        Credentials,
        [EnumMember(Value = "refresh")]
        Refresh,
        [EnumMember(Value = "session")]
        Session,
    }

    /// <summary>
    /// Unlike the other enums here it carries no JsonConverter attribute, so its JSON form depends
    /// on the serializer settings in use; 1 and 2 are fixed explicitly.
    /// </summary>
    public enum GenderEnum
    {
        NUMBER_1 = 1,
        NUMBER_2 = 2,
    }
    [JsonConverter(typeof(StringEnumConverter))]
    public enum AuthTypeEnum
    {
        [EnumMember(Value = "guest")]
        Guest = 1,
        [EnumMember(Value = "registered")]
        Registered,
    }
    /// <summary>
    /// Twelve channels numbered 1 to 12 in declaration order; inserting a member mid-list shifts
    /// every later number, which matters wherever the integer is stored instead of the label.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ChannelTypeEnum
    {
        [EnumMember(Value = "storefront")]
        Storefront = 1,
        [EnumMember(Value = "callcenter")]
        Callcenter,
        [EnumMember(Value = "marketplace")]
        Marketplace,
        [EnumMember(Value = "dss")]
        Dss,
        [EnumMember(Value = "store")]
        Store,
        [EnumMember(Value = "pinterest")]
        Pinterest,
        [EnumMember(Value = "twitter")]
        Twitter,
        [EnumMember(Value = "facebookads")]
        Facebookads,
        [EnumMember(Value = "subscriptions")]
        Subscriptions,
        [EnumMember(Value = "onlinereservation")]
        Onlinereservation,
        [EnumMember(Value = "customerservicecenter")]
        Customerservicecenter,
        [EnumMember(Value = "instagramcommerce")]
        Instagramcommerce,
    }
    /// <summary>
    /// With no explicit start, Notconfirmed is 0 and is also the value of an uninitialized field.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ConfirmationStatusEnum
    {
        [EnumMember(Value = "not_confirmed")]
        Notconfirmed,
        [EnumMember(Value = "confirmed")]
        Confirmed,
    }
    [JsonConverter(typeof(StringEnumConverter))]
    public enum CountryCodeEnum
    {
        [EnumMember(Value = "US")]
        US = 1,
        [EnumMember(Value = "FR")]
        FR,
        [EnumMember(Value = "IT")]
        IT,
        [EnumMember(Value = "JP")]
        JP,
        [EnumMember(Value = "CN")]
        CN,
        [EnumMember(Value = "GB")]
        GB,
        [EnumMember(Value = "DE")]
        DE,
    }
    /// <summary>
    /// Shares its three labels and numbers with the first three members of TypeEnum, yet is a
    /// separate type, so a cast between them keeps its meaning only for values 1 to 3.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum DiscountRequestTypeEnum
    {
        [EnumMember(Value = "percentage")]
        Percentage = 1,
        [EnumMember(Value = "fixed_price")]
        FixedPrice,
        [EnumMember(Value = "amount")]
        Amount,
    }
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ExportStatusEnum
    {
        [EnumMember(Value = "not_exported")]
        Notexported,
        [EnumMember(Value = "exported")]
        Exported,
        [EnumMember(Value = "ready")]
        Ready,
        [EnumMember(Value = "failed")]
        Failed,
    }
    /// <summary>
    /// Created is pinned to 0, so New through Failed take 1 to 6.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum OrderStatusEnum
    {
        [EnumMember(Value = "created")]
        Created = 0,
        [EnumMember(Value = "new")]
        New,
        [EnumMember(Value = "open")]
        Open,
        [EnumMember(Value = "completed")]
        Completed,
        [EnumMember(Value = "cancelled")]
        Cancelled,
        [EnumMember(Value = "replaced")]
        Replaced,
        [EnumMember(Value = "failed")]
        Failed,
    }
    [JsonConverter(typeof(StringEnumConverter))]
    public enum PasswordResetTypeEnum
    {
        [EnumMember(Value = "email")]
        Email = 1,
        [EnumMember(Value = "login")]
        Login,
    }
    /// <summary>
    /// Implicit numbering makes Notpaid 0, Partpaid 1 and Paid 2, so an unset field reads as
    /// Notpaid.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum PaymentStatusEnum
    {
        [EnumMember(Value = "not_paid")]
        Notpaid,
        [EnumMember(Value = "part_paid")]
        Partpaid,
        [EnumMember(Value = "paid")]
        Paid,
    }
    /// <summary>
    /// Labels such as "up_sell" differ in spelling from member names such as Upsell; JSON text must
    /// use the label.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ProduckLinkTypeEnum
    {
        [EnumMember(Value = "cross_sell")]
        Crosssell = 1,
        [EnumMember(Value = "replacement")]
        Replacement,
        [EnumMember(Value = "up_sell")]
        Upsell,
        [EnumMember(Value = "accessory")]
        Accessory,
        [EnumMember(Value = "newer_version")]
        Newerversion,
        [EnumMember(Value = "alt_orderunit")]
        Altorderunit,
        [EnumMember(Value = "spare_part")]
        Sparepart,
        [EnumMember(Value = "other")]
        Other,
    }
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ProductListItemReferenceTypeEnum
    {
        [EnumMember(Value = "product")]
        Product = 1,
        [EnumMember(Value = "gift_certificate")]
        GiftCertificate,
    }
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ProductListLinkTypeEnum
    {
        [EnumMember(Value = "wish_list")]
        WishList = 1,
        [EnumMember(Value = "gift_registry")]
        GiftRegistry,
        [EnumMember(Value = "shopping_list")]
        ShoppingList,
        [EnumMember(Value = "custom_1")]
        Custom1,
        [EnumMember(Value = "custom_2")]
        Custom2,
        [EnumMember(Value = "custom_3")]
        Custom3,
    }
    /// <summary>
    /// Starts at 1, so Notshipped through Shipped are 1 to 3 and 0 is undefined.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ShippingStatusEnum
    {
        [EnumMember(Value = "not_shipped")]
        Notshipped = 1,
        [EnumMember(Value = "part_shipped")]
        Partshipped,
        [EnumMember(Value = "shipped")]
        Shipped,
    }
    /// <summary>
    /// Asc is 0, so an unset sort order serializes as "asc".
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum SortOrderEnum
    {
        [EnumMember(Value = "asc")]
        Asc = 0,
        [EnumMember(Value = "desc")]
        Desc,
    }

    /// <summary>
    /// Twelve codes numbered 1 to 12; CouponCodeAlreadyInBasket and CouponAlreadyInBasket are
    /// distinct members with distinct labels.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum StatusCodeEnum
    {
        [EnumMember(Value = "coupon_code_already_in_basket")]
        CouponCodeAlreadyInBasket = 1,
        [EnumMember(Value = "coupon_code_already_redeemed")]
        CouponCodeAlreadyRedeemed,
        [EnumMember(Value = "coupon_code_unknown")]
        CouponCodeUnknown,
        [EnumMember(Value = "coupon_disabled")]
        CouponDisabled,
        [EnumMember(Value = "redemption_limit_exceeded")]
        RedemptionLimitExceeded,
        [EnumMember(Value = "customer_redemption_limit_exceeded")]
        CustomerRedemptionLimitExceeded,
        [EnumMember(Value = "timeframe_redemption_limit_exceeded")]
        TimeframeRedemptionLimitExceeded,
        [EnumMember(Value = "no_active_promotion")]
        NoActivePromotion,
        [EnumMember(Value = "coupon_already_in_basket")]
        CouponAlreadyInBasket,
        [EnumMember(Value = "no_applicable_promotion")]
        NoApplicablePromotion,
        [EnumMember(Value = "applied")]
        Applied,
        [EnumMember(Value = "adhoc")]
        Adhoc
    }
    [JsonConverter(typeof(StringEnumConverter))]
    public enum TaxationEnum
    {
        [EnumMember(Value = "gross")]
        Gross = 1,
        [EnumMember(Value = "net")]
        Net,
    }
    /// <summary>
    /// Values run 1 to 9; Percentage, FixedPrice and Amount carry the same numbers and labels as in
    /// DiscountRequestTypeEnum.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum TypeEnum
    {
        [EnumMember(Value = "percentage")]
        Percentage = 1,
        [EnumMember(Value = "fixed_price")]
        FixedPrice,
        [EnumMember(Value = "amount")]
        Amount,
        [EnumMember(Value = "free")]
        Free,
        [EnumMember(Value = "price_book_price")]
        PriceBookPrice,
        [EnumMember(Value = "bonus")]
        Bonus,
        [EnumMember(Value = "total_fixed_price")]
        TotalFixedPrice,
        [EnumMember(Value = "bonus_choice")]
        BonusChoice,
        [EnumMember(Value = "percentage_off_options")]
        PercentageOffOptions,
    }
    /// <summary>
    /// Lets callers read or replace a CustomerPaymentInstrument on any implementing type without
    /// knowing its concrete class.
    /// </summary>
    public interface ICustomerPaymentInstrumentProvider
    {
         CustomerPaymentInstrument PaymentInstrument { get; set; }
    }
}
