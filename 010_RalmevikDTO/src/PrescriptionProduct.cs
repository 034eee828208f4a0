/*
 * A product suggested for a prescription: its name and a link string.
 */
using System;

namespace Ralmevik.DTO
{
    public class PrescriptionProduct
    {
        public string Name { get; set; }

        public string Link { get; set; }

        /// <summary>
        /// True only when Link equals "In Store Only", ignoring case. A null Link gives false.
        /// </summary>
        public bool IsInStoreOnly()
        {
            return Link?.Equals("In Store Only", StringComparison.InvariantCultureIgnoreCase) ?? false;
        }
    }
}
