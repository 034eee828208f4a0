/*
 * Navigation data for product detail: a product id and whether to show the cart button.
 */
namespace Ralmevik.Core.Routing.Parameters
{
    public class ProductDetailParameter
    {
        public string? ProductId { get; set; }
        public bool ShowCartButton { get; set; }
    }
}
