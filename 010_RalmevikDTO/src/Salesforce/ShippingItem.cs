/*
 * Tax and price breakdown of one shipping line item, linked to its shipment by ShipmentId; money
 * and rate figures are doubles.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class ShippingItem
    {
        public double AdjustedTax { get; set; }
        public double BasePrice { get; set; }
        public string ItemId { get; set; }
        public string ItemText { get; set; }
        public double Price { get; set; }
        public double PriceAfterItemDiscount { get; set; }
        public string ShipmentId { get; set; }
        public double Tax { get; set; }
        public double TaxBasis { get; set; }
        public string TaxClassId { get; set; }
        public double TaxRate { get; set; }
    }
}
