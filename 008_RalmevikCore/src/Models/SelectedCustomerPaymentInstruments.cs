using Ralmevik.DTO.Salesforce;
using System.Collections.Generic;

namespace Ralmevik.Core.Models
{
    /// <summary>
    /// Chosen payment instrument plus any gift cards; the gift card list is never null after
    /// construction.
    /// </summary>
    public class SelectedCustomerPaymentInstruments
    {
        public CustomerPaymentInstrument PaymentInstrument { get; set; }
        public List<CustomerPaymentInstrument> SelectedGiftCards { get; set; }
        public SelectedCustomerPaymentInstruments()
        {
            SelectedGiftCards = new List<CustomerPaymentInstrument>();
        }
    }
}
