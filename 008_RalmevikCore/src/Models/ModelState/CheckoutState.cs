using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.Models.ModelState
{
    /// <summary>
    /// Checkout data kept between steps; null flags mean not yet known.
    /// </summary>
    public class CheckoutState
    {
        public bool? UserHasAddresses { get; set; }

        public bool? UserHasPayments { get; set; }

        public Basket Basket { get; set; }

        public CustomerAddress UserPreferredAddress { get; set; }

        public OrderPaymentInstrumentRequest SelectedPayment { get; set; }

        /// <summary>
        /// The basket line change being made on the modify-subscription screen.
        /// </summary>
        public ModifyRequestParameter ModifyBasketItem { get; set; }
    }
}
