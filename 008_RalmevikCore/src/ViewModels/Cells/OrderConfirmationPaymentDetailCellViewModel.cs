/*
 * Maps one order payment instrument onto the shared detail row with its image shown, in one of
 * three branches: Apple Pay, gift certificate, or a card for every other payment method.
 */
using Ralmevik.Core.Tools;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.ViewModels.Cells
{
    public class OrderConfirmationPaymentDetailCellViewModel : OrderConfirmationDetailCellViewModel
    {
        public OrderConfirmationPaymentDetailCellViewModel(OrderPaymentInstrument orderPaymentInstrument) : base(true)
        {
            Title = Strings.PaymentMethod;

            if (orderPaymentInstrument.PaymentMethodId == PaymentMethodIdEnum.ApplePay)
            {
                Line1 = Strings.ApplePay;
                Image = CreditCardType.ApplePay.GetCardImage();
            }
            else if (orderPaymentInstrument.PaymentMethodId == PaymentMethodIdEnum.GiftCertificate)
            {
                // A null gift card number shows as an empty line rather than null.
                Line1 = orderPaymentInstrument.GiftCardNumber ?? "";
                // Fixed two decimals after a dollar sign, so an amount of 25 shows "$25.00"; the
                // "F" format uses the current culture's decimal separator.
                Line2 = "$" + orderPaymentInstrument.Amount.ToString("F");
                Image = "ic_ralmevikgc";
                
            }
            else
            {    
                // Takes the last eight characters of the masked number, so the masked number must
                // be at least eight long. A 16-character value shows its characters 9 to 16 after
                // the card type.
                Line1 = $"{orderPaymentInstrument.PaymentCard.CardType} {orderPaymentInstrument.PaymentCard.MaskedNumber.Substring(orderPaymentInstrument.PaymentCard.MaskedNumber.Length - 8, 8)}";
                Line2 = orderPaymentInstrument.PaymentCard.Holder;
                // The month is zero-padded to two digits, so month 3 prints as "03"; the year
                // prints as stored.
                Line3 = $"{Strings.ExpirationDate} {orderPaymentInstrument.PaymentCard.ExpirationMonth.ToString("00")}/{orderPaymentInstrument.PaymentCard.ExpirationYear}";
                Image = orderPaymentInstrument.PaymentCard.CardType.GetCardImage();
            }
        }

        public void SetHasRoundBottom()
        {
            RoundBottom = 10;
        }
    }
}
