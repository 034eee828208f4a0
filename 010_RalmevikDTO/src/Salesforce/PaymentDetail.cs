namespace Ralmevik.DTO.Salesforce
{
    /// <summary>
    /// The encrypted payload of a device wallet payment and the hash of the key it was encrypted for.
    /// </summary>
    public class PaymentDetail
    {
        public string Data { get; set; }
        public VisaPayment Visa { get; set; }

        public class VisaPayment
        {
            public string PublicKeyHash { get; set; }
        }
    }
}
