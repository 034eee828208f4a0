/*
 * Payment choices gathered during checkout: a main instrument, gift cards, card form entries,
 * security code and flags for a shared billing address and Amazon Pay.
 */
using Ralmevik.DTO.Salesforce;
using System.Collections.Generic;

namespace Ralmevik.Core.Models
{
    public class SelectedCustomerPaymentInstruments
    {
        public CustomerPaymentInstrument PaymentInstrument { get; set; }
        public List<CustomerPaymentInstrument> SelectedGiftCards { get; set; }

        /// <summary>The new or saved cards chosen in the checkout card form, with the primary card's id.</summary>
        public List<PaymentCardModel> PaymentInstrumentList { get; set; } = new List<PaymentCardModel>();
        public string MasterInstrumentId { get; set; }
        public string SecurityCode { get; set; }
        public bool IsSameShippingBillingAddress { get; set; }
        public bool IsAmazonPay { get; set; }
        /// <summary>
        /// Starts SelectedGiftCards empty; with PaymentInstrumentList's initializer, both lists are
        /// non-null on a new instance.
        /// </summary>
        public SelectedCustomerPaymentInstruments()
        {
            SelectedGiftCards = new List<CustomerPaymentInstrument>();
        }
    }
}
