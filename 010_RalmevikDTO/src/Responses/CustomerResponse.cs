/*
 * Envelope wrapping one Customer under the Customer property.
 */
namespace Ralmevik.DTO.Responses
{
    public class CustomerResponse
    {
        public Customer Customer { get; set; }
    }
}
