/*
 * Describes a promotion with its display text, image, currency, discounted products link, and
 * start and end dates.
 */
using System;

namespace Ralmevik.DTO.Salesforce
{
    public class Promotion
    {
        public string Id { get; set; }

        public string Image { get; set; }

        public string Name { get; set; }

        public string Currency { get; set; }

        public string Details { get; set; }

        public string CalloutMsg { get; set; }

        public string DiscountedProductsLink { get; set; }

        /// <summary>
        /// Both dates are non-nullable, so a missing date reads as DateTime.MinValue.
        /// </summary>
        public DateTime EndDate { get; set; }

        public DateTime StartDate { get; set; }
    }
}
