/*
 * Describes one payment method, with its id, display text, image, processor id and the card specs
 * listed for it.
 */
using Ralmevik.DTO.Enums;
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class PaymentMethod
    {
        public List<PaymentCardSpec> Cards { get; set; }

        public string Description { get; set; }

        public PaymentMethodIdEnum Id { get; set; }

        public string Image { get; set; }

        public string Name { get; set; }

        public string PaymentProcessorId { get; set; }
    }
}
