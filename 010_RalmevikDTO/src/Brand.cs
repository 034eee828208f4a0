/*
 * Names one brand by id, display name and abbreviation.
 */
namespace Ralmevik.DTO
{
    public class Brand
    {
        public string BrandId { get; set; }

        public string BrandName { get; set; }

        public string Abbreviation { get; set; }
    }
}
