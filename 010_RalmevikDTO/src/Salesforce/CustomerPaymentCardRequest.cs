/*
 * A customer card request adds nothing to the card fields of PaymentCardBase.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class CustomerPaymentCardRequest : PaymentCardBase
    {
    }
}
