/*
 * Cart subtotal and item count, and the cart link of an add-to-cart reply.
 */
namespace Ralmevik.DTO.Responses
{
    public class CartInfo
    {
        public float Subtotal { get; set; }
        public int ItemCount { get; set; }
    }

    public class AddToCartResponse
    {
        public string CartUrl { get; set; }
    }
}
