/*
 * A master product summary with a link, orderability, a price range and a Prices map whose values
 * may be null.
 */
using System.Collections.Generic;

namespace Ralmevik.DTO.Salesforce
{
    public class Master
    {
        public string Link { get; set; }

        public string MasterId { get; set; }

        public bool Orderable { get; set; }

        public double Price { get; set; }

        public double PriceMax { get; set; }

        public Dictionary<string, double?> Prices { get; set; }
    }
}
