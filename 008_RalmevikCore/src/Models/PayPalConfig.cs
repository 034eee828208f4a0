namespace Ralmevik.Core.Models
{
    /// <summary>
    /// The PayPal REST app PayPalApiService signs in with, and the API host it calls.
    /// </summary>
    public class PayPalConfig
    {
        public string PayPalClientId { get; set; }
        public string PayPalClientSecret { get; set; }
        public string PayPalApiBaseUrl { get; set; }
    }
}
