/*
 * One attribute value with description, name, orderable flag, and separate full and swatch images.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class VariationAttributeValue
    {
        public string Description { get; set; }
        public Image Image { get; set; }
        public Image ImageSwatch { get; set; }
        public string Name { get; set; }
        public bool Orderable { get; set; }
        public string Value { get; set; }
    }
}
