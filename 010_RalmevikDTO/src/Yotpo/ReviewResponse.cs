/*
 * Wraps a ProductReviews page in a Response property.
 */
namespace Ralmevik.DTO.Yotpo
{
    public class ReviewResponse
    {
        public ProductReviews Response { get; set; }
    }
}
