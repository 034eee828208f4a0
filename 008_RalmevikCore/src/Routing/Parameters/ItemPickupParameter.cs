/*
 * Navigation data for item pickup: an optional store and an optional product.
 */
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.Routing.Parameters
{
    public class ItemPickupParameter
    {
        public Store? SelectedStore { get; set; }
        public Product? Item { get; set; }
    }
}
