/*
 * Shared card fields for the customer and order card requests. The expiration parts default to 0
 * when absent, while the valid-from parts are nullable.
 */
using Ralmevik.DTO.Enums;

namespace Ralmevik.DTO.Salesforce
{
    public class PaymentCardBase
    {
        public CreditCardType CardType { get; set; }

        public string CreditCardToken { get; set; }

        public int ExpirationMonth { get; set; }

        public int ExpirationYear { get; set; }

        public string Holder { get; set; }

        public string IssueNumber { get; set; }

        public string Number { get; set; }

        public int? ValidFromMonth { get; set; }

        public int? ValidFromYear { get; set; }
    }
}
