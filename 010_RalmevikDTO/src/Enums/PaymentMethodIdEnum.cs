/*
 * Payment method identifiers written to JSON as their EnumMember labels, which mix upper snake
 * case such as "CREDIT_CARD" with mixed case such as "PayPal".
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace Ralmevik.DTO.Enums
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum PaymentMethodIdEnum
    {
        /// <summary>
        /// Starting at 1 numbers BankTransfer 1 through Affirm 9, with Zero at 7; the default value
        /// 0 matches no member.
        /// </summary>
        [EnumMember(Value = "BANK_TRANSFER")]
        BankTransfer = 1,
        [EnumMember(Value = "BML")]
        BillMeLater,
        [EnumMember(Value = "CREDIT_CARD")]
        CreditCard,
        [EnumMember(Value = "DW_ANDROID_PAY")]
        AndroidPay,
        [EnumMember(Value = "DW_APPLE_PAY")]
        ApplePay,
        [EnumMember(Value = "GIFT_CERTIFICATE")]
        GiftCertificate,
        [EnumMember(Value = "ZERO")]
        Zero,
        [EnumMember(Value = "PayPal")]
        Paypal,
        [EnumMember(Value = "Affirm")]
        Affirm,
    }

}
