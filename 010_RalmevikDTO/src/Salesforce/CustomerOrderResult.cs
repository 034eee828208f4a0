/*
 * A result wrapper whose items are Order values, through ResultBase.
 */
namespace Ralmevik.DTO.Salesforce
{
    public class CustomerOrderResult : ResultBase<Order>
    {

    }
}
