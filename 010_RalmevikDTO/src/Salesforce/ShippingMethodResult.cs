/*
 * Methods that apply, plus the id of the one chosen by default.
 */
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class ShippingMethodResult
    {
        public List<ShippingMethod> ApplicableShippingMethods { get; set; }
        public string DefaultShippingMethodId { get; set; }
    }
}
