/*
 * Names a person registered on a product list, along with their role.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class ProductListRegistrant
    {
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Role { get; set; }
    }
}
