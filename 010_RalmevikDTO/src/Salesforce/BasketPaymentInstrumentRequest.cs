/*
 * The payment instrument body sent with a basket. The gift card number and PIN go out under custom
 * c_ JSON names. FromCustomerPaymentInstrument copies a saved instrument's id, method and routing
 * number, and converts its bank account and card into request forms when they are present.
 */
using Ralmevik.DTO.Enums;
using Newtonsoft.Json;

namespace Ralmevik.DTO.Salesforce
{
	public class BasketPaymentInstrumentRequest
	{
		public double Amount { get; set; }
		public string BankRoutingNumber { get; set; }
		public string CustomerPaymentInstrumentId { get; set; }
		public string GiftCertificateCode { get; set; }
		public PaymentBankAccountRequest PaymentBankAccount { get; set; }
		public OrderPaymentCardRequest PaymentCard { get; set; }
		public PaymentMethodIdEnum PaymentMethodId { get; set; }

		[JsonProperty("c_gcpin")]
		public string GiftCardPin { get; set; }

		[JsonProperty("c_gcid")]
		public string GiftCardNumber { get; set; }

		/// <summary>
		/// Amount, GiftCertificateCode, GiftCardPin and GiftCardNumber stay at their defaults of 0
		/// and null. The optional securityCode reaches only the card, so it is ignored when the
		/// instrument has no card.
		/// </summary>
		public static BasketPaymentInstrumentRequest FromCustomerPaymentInstrument(CustomerPaymentInstrument instrument, string securityCode = null)
		{
			return new BasketPaymentInstrumentRequest
			{
				BankRoutingNumber = instrument.BankRoutingNumber,
				CustomerPaymentInstrumentId = instrument.PaymentInstrumentId,
				PaymentBankAccount = instrument.PaymentBankAccount != null
					? PaymentBankAccountRequest.FromPaymentBankAccount(instrument.PaymentBankAccount)
					: null,
				PaymentCard = instrument.PaymentCard != null
					? OrderPaymentCardRequest.FromPaymentCardAndSecurityCode(instrument.PaymentCard, securityCode)
					: null,
				PaymentMethodId = instrument.PaymentMethodId,
			};
		}
	}
}
