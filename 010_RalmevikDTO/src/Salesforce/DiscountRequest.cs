/*
 * Asks for a discount of a given type and numeric value.
 */
using Ralmevik.DTO.Enums;
using Newtonsoft.Json;

namespace Ralmevik.DTO.Salesforce
{
    public class DiscountRequest
    {
        public DiscountRequestTypeEnum Type { get; set; }

        public double Value { get; set; }
    }
}
