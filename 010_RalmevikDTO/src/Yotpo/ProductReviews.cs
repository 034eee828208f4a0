using System.Collections.Generic;

namespace Ralmevik.DTO.Yotpo
{
    /// <summary>
    /// One page of reviews with its pagination, the bottom-line summary, a products array and the
    /// reviews list.
    /// </summary>
    public class ProductReviews
    {
        public Pagination Pagination { get; set; }
        public Bottomline Bottomline { get; set; }
        public Product[] Products { get; set; }
        public List<Review> Reviews { get; set; }
    }
}
