/*
 * Describes a stored bank account as read back, with the account number and driver's license
 * present only in masked or last-digit form.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class PaymentBankAccount
    {
        public string DriversLicenseLastDigits { get; set; }

        public string DriversLicenseStateCode { get; set; }

        public string Holder { get; set; }

        public string MaskedDriversLicense { get; set; }

        public string MaskedNumber { get; set; }

        public string NumberLastDigits { get; set; }
    }
}
