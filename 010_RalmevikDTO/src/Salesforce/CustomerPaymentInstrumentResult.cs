/*
 * A result wrapper whose value is a CustomerPaymentInstrument, through Result.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class CustomerPaymentInstrumentResult : Result<CustomerPaymentInstrument>
    {
    }
}
