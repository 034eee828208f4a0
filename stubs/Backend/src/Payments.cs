// Stand-in for the storefront's payment rules: the applicable methods, card checks (Luhn,
// expiry, brand from the number) and masking, and the gift card balances.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Backend
{
    public static class Payments
    {
        public static string EnumValue<T>(T value) where T : struct, Enum
        {
            var member = typeof(T).GetField(value.ToString());
            return member?.GetCustomAttribute<EnumMemberAttribute>()?.Value ?? value.ToString();
        }

        public static string MethodName(PaymentMethodIdEnum id) => EnumValue(id);

        public static PaymentMethodResult Methods()
        {
            return new PaymentMethodResult
            {
                ApplicablePaymentMethods = new List<PaymentMethod>
                {
                    new PaymentMethod
                    {
                        Id = PaymentMethodIdEnum.CreditCard,
                        Name = "Credit Card",
                        PaymentProcessorId = "BASIC_CREDIT",
                        Cards = new List<PaymentCardSpec>
                        {
                            new PaymentCardSpec { CardType = "Visa", Name = "Visa", NumberLengths = new List<string> { "13", "16" }, NumberPrefixes = new List<string> { "4" }, SecurityCodeLength = 3, ChecksumVerificationEnabled = true },
                            new PaymentCardSpec { CardType = "Master Card", Name = "Master Card", NumberLengths = new List<string> { "16" }, NumberPrefixes = new List<string> { "51-55", "2221-2720" }, SecurityCodeLength = 3, ChecksumVerificationEnabled = true },
                            new PaymentCardSpec { CardType = "Amex", Name = "American Express", NumberLengths = new List<string> { "15" }, NumberPrefixes = new List<string> { "34", "37" }, SecurityCodeLength = 4, ChecksumVerificationEnabled = true },
                            new PaymentCardSpec { CardType = "Discover", Name = "Discover", NumberLengths = new List<string> { "16" }, NumberPrefixes = new List<string> { "6011", "65" }, SecurityCodeLength = 3, ChecksumVerificationEnabled = true }
                        }
                    },
                    new PaymentMethod { Id = PaymentMethodIdEnum.GiftCertificate, Name = "Gift Card", PaymentProcessorId = "BASIC_GIFT_CERTIFICATE" },
                    new PaymentMethod { Id = PaymentMethodIdEnum.Paypal, Name = "PayPal", PaymentProcessorId = "PAYPAL" },
                    new PaymentMethod { Id = PaymentMethodIdEnum.ApplePay, Name = "Apple Pay", PaymentProcessorId = "APPLE_PAY" },
                    new PaymentMethod { Id = PaymentMethodIdEnum.AndroidPay, Name = "Google Pay", PaymentProcessorId = "ANDROID_PAY" }
                }
            };
        }

        public static void CheckMethod(PaymentMethodIdEnum id)
        {
            if (!Methods().ApplicablePaymentMethods.Any(m => m.Id == id))
            {
                throw new ShopFault(400, "InvalidPaymentMethodIdException", "Payment method '" + MethodName(id) + "' is not applicable.");
            }
        }

        /// <summary>A card as kept: brand from the number, masked number; a bad number or past expiry is refused.</summary>
        public static PaymentCard CheckCard(PaymentCardBase card)
        {
            if (card == null)
            {
                throw new ShopFault(400, "PropertyConstraintViolationException", "A payment card is required.");
            }
            var digits = new string((card.Number ?? string.Empty).Where(char.IsDigit).ToArray());
            if (!string.IsNullOrEmpty(card.CreditCardToken) && digits.Length == 0)
            {
                digits = null;
            }
            else if (digits.Length < 13 || digits.Length > 19 || !Luhn(digits))
            {
                throw HookFault(400, "The card number is not valid.");
            }
            var now = DateTime.UtcNow;
            if (card.ExpirationYear < now.Year || (card.ExpirationYear == now.Year && card.ExpirationMonth < now.Month) || card.ExpirationMonth < 1 || card.ExpirationMonth > 12)
            {
                throw HookFault(400, "The card has expired.");
            }
            var last = digits == null ? "0000" : digits.Substring(digits.Length - 4);
            return new PaymentCard
            {
                CardType = digits == null ? card.CardType : Brand(digits),
                Holder = card.Holder,
                ExpirationMonth = card.ExpirationMonth,
                ExpirationYear = card.ExpirationYear,
                CreditCardToken = card.CreditCardToken ?? "tok_" + BackendState.NewId(16),
                NumberLastDigits = last,
                MaskedNumber = new string('*', (digits?.Length ?? 16) - 4) + last
            };
        }

        public static ShopFault HookFault(int status, string message)
            => new ShopFault(status, "HookStatusException", message, new Arguments { StatusCode = status, StatusMessage = message });

        public static bool Luhn(string digits)
        {
            var sum = 0;
            var doubleIt = false;
            for (var i = digits.Length - 1; i >= 0; i--)
            {
                var d = digits[i] - '0';
                if (doubleIt)
                {
                    d *= 2;
                    if (d > 9) d -= 9;
                }
                sum += d;
                doubleIt = !doubleIt;
            }
            return sum % 10 == 0;
        }

        public static CreditCardType Brand(string digits)
        {
            if (digits.StartsWith("4")) return CreditCardType.Visa;
            if (digits.StartsWith("34") || digits.StartsWith("37")) return CreditCardType.Amex;
            if (digits.StartsWith("6011") || digits.StartsWith("65")) return CreditCardType.Discover;
            var two = int.Parse(digits.Substring(0, 2));
            var four = int.Parse(digits.Substring(0, 4));
            if ((two >= 51 && two <= 55) || (four >= 2221 && four <= 2720)) return CreditCardType.MasterCard;
            return CreditCardType.Unknown;
        }

        public static string Mask(string code)
            => string.IsNullOrEmpty(code) || code.Length <= 4 ? code : new string('*', code.Length - 4) + code.Substring(code.Length - 4);
    }
}
