/*
 * States whether a product is available in a store, with the pickup date as text and the store
 * itself.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class ProductAvailability
    {
        public bool AvailableInStore { get; set; }

        public string PickupDate { get; set; }

        public ProductStore Store { get; set; }
    }
}
