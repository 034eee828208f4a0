/*
 * Payment method display data: name, network and type strings.
 */
using System;

namespace Ralmevik.Core.Models
{
    public class PaymentMethod
    {
        public string DisplayName { get; set; }
        public string Network { get; set; }
        public string Type { get; set; }
    }
}
