/*
 * Describes the event a product list is for: its type, its date, and its place by city, state and
 * country.
 */
using System;

namespace Ralmevik.DTO.Salesforce
{
    public class ProductListEvent
    {
        public string City { get; set; }

        public string Country { get; set; }

        public DateTime Date { get; set; }

        public string State { get; set; }

        public string Type { get; set; }
    }
}
