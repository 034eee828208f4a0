namespace Ralmevik.DTO
{
    /// <summary>
    /// Source for EditCustomerAccountRequest through AsRequest.
    /// </summary>
    public class Customer
    {
        public string CustomerId { get; set; }

        public string CustomerFname { get; set; }

        public string CustomerLname { get; set; }

        public string CustomerEmail { get; set; }

        public string CustomerPhone { get; set; }

        public string SCode { get; set; }

        public string MyStoreId { get; set; }
    }
}
