/*
 * Describes one shipping option: its name, id, price, description, and whether it is the default.
 */
namespace Ralmevik.Core.Models
{
    public class PlatformShippingOption
    {
        public string Name { get; set; }
        public string Id { get; set; }
        public double Price { get; set; }
        public string Description { get; set; }
        public bool IsDefault { get; set; }
    }
}
