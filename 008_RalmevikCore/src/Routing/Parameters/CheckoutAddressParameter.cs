/*
 * Navigation data for the checkout address screen: the current checkout step, the step it came
 * from, and an optional address.
 */
using Ralmevik.Core.Tools.Enums;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.Routing.Parameters
{
    public class CheckoutAddressParameter
    {
        public CheckoutStep CheckoutStep { get; set; }

        public CheckoutStep PreviousCheckoutStep { get; set; }

        public CustomerAddress? CustomerAddress { get; set; }
    }
}
