/*
 * Wraps the list of applicable payment methods returned by a payment method lookup.
 */
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class PaymentMethodResult
    {
        public List<PaymentMethod> ApplicablePaymentMethods { get; set; }
    }
}
