/*
 * Request form of a bank account, built from a stored PaymentBankAccount.
 */
using Newtonsoft.Json;

namespace Ralmevik.DTO.Salesforce
{
    public class PaymentBankAccountRequest
    {
        public string DriversLicense { get; set; }
        public string DriversLicenseStateCode { get; set; }

        public string Holder { get; set; }
        public string Number { get; set; }

        /// <summary>
        /// Fills DriversLicense from DriversLicenseLastDigits and Number from NumberLastDigits, so
        /// the request carries the stored last digits. The argument must not be null.
        /// </summary>
        public static PaymentBankAccountRequest FromPaymentBankAccount(PaymentBankAccount paymentBankAccount)
        {
            return new PaymentBankAccountRequest
            {
                DriversLicense = paymentBankAccount.DriversLicenseLastDigits,
                DriversLicenseStateCode = paymentBankAccount.DriversLicenseStateCode,
                Holder = paymentBankAccount.Holder,
                Number = paymentBankAccount.NumberLastDigits
            };
        }
    }
}
