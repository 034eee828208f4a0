namespace Ralmevik.Core.Models
{
    /// <summary>
    /// An Affirm checkout started for the basket: its id and the page where the shopper confirms it.
    /// </summary>
    public class AffirmCheckout
    {
        public AffirmCheckoutDetails Checkout { get; set; }
    }

    public class AffirmCheckoutDetails
    {
        public string Id { get; set; }
        public string CheckoutUrl { get; set; }
    }

    /// <summary>
    /// The platform's Affirm checkout pages, opened at a checkout's URL.
    /// </summary>
    public interface IAffirmHelperService
    {
        void LoadCheckoutPage(string checkoutUrl);
    }

    /// <summary>
    /// A failed request's answer, whose Data is the server's JSON body (with its "message").
    /// </summary>
    public class HttpErrorResponse
    {
        public string Data { get; set; }
    }

    /// <summary>
    /// A product category to browse by name; IsPop closes the current screen first.
    /// </summary>
    public class BrowseProductCategoryOptions
    {
        public string CategoryName { get; set; }
        public bool IsPop { get; set; }
    }
}
