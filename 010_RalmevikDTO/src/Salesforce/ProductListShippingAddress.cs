/*
 * Gives a product list's shipping address by id, city and recipient name.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class ProductListShippingAddress
    {
        public string AddressId { get; set; }

        public string City { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }
    }
}
