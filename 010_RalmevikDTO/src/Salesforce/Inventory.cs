/*
 * Holds the stock state of one item. InStockDate is non-nullable, so a payload without it leaves
 * DateTime.MinValue.
 */
using System;

namespace Ralmevik.DTO.Salesforce
{
    public class Inventory
    {
        public double Ats { get; set; }

        public bool Backorderable { get; set; }

        public string Id { get; set; }

        public DateTime InStockDate { get; set; }

        public bool Orderable { get; set; }

        public bool Preorderable { get; set; }

        public double StockLevel { get; set; }
    }
}
