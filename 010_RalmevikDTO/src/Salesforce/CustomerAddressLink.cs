/*
 * Points at a customer address by its id, with a link and a title.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class CustomerAddressLink
    {
        public string AddressId { get; set; }

        public string Link { get; set; }

        public string Title { get; set; }
    }
}
