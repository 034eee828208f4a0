using System.Threading.Tasks;
using Ralmevik.DTO.Salesforce;

namespace Ralmevik.Core.Interfaces
{
    /// <summary>
    /// Smart-order-refill subscriptions of the signed-in customer, as the subscription screens use
    /// them: each change answers with the customer's updated subscriptions.
    /// </summary>
    public interface ISubscriptionService
    {
        Task<SorSubscription> GetSubscriptionDetails(SorSubscription subscription);

        Task<Subscription> SorSubscriptionPause(string subscriptionId);

        Task<Subscription> SorSubscriptionSkip(string subscriptionId);

        Task<Subscription> SorSubscriptionReactivate(string subscriptionId, ReactivateSubscription reactivateSubscription);

        Task<bool> CancelSubscription(SorSubscription subscription, string reason);

        /// <summary>
        /// Ships the subscription's next orders to the address; the customer's email goes with it.
        /// </summary>
        Task<Subscription> UpdateSubscriptionShippingAddressWithEmail(CustomerAddress address, string subscriptionId);
    }
}
