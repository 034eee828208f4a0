/*
 * Holds only the city, state and zip parts of an address.
 */
namespace Ralmevik.Core.Models
{
    public class MaskedAddress
    {
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
    }
}
