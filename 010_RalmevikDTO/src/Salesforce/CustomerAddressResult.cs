/*
 * A result wrapper whose items are CustomerAddress values, through ResultBase.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class CustomerAddressResult : ResultBase<CustomerAddress>
    {

    }
}
