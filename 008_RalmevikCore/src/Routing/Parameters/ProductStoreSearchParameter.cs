/*
 * Navigation data for finding a product in stores: the product id and an optional current store.
 */
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.Routing.Parameters
{
    public class ProductStoreSearchParameter
    {
        public Store? CurrentStore { get; set; }

        public string ProductId { get; set; } = null!;
    }
}
