/*
 * A discount of a TypeEnum kind, with an amount, a percentage and a price book id.
 */
using Ralmevik.DTO.Enums;
using System;

namespace Ralmevik.DTO.Salesforce
{
    public class Discount
    {
        public TypeEnum Type { get; set; }

        public double Amount { get; set; }

        public double Percentage { get; set; }

        public string PriceBookId { get; set; }
    }
}
