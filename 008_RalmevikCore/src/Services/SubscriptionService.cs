/*
 * Runs smart-order-refill subscription actions for the signed-in customer: reading details,
 * pausing, skipping, reactivating, changing the shipping address and cancelling. Each method sends
 * the session's customer id along with the subscription id to the subscriptions client. Only
 * CancelSubscription does any work on the result.
 */
using System.Threading.Tasks;
using Ralmevik.Core.Interfaces;
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL.Salesforce;

namespace Ralmevik.Core.Services
{
    /// <summary>
    /// The signed-in customer's smart-order-refill subscriptions, through the shop's subscriptions
    /// client.
    /// </summary>
    public class SubscriptionService : ISubscriptionService
    {
        private readonly ISubscriptionsClient _subscriptionsClient;
        private readonly ISessionProvider _sessionProvider;

        public SubscriptionService(ISubscriptionsClient subscriptionsClient, ISessionProvider sessionProvider)
        {
            _subscriptionsClient = subscriptionsClient;
            _sessionProvider = sessionProvider;
        }

        /// <summary>
        /// Read from the session on every call, so each request uses the customer who is signed in
        /// at that moment.
        /// </summary>
        private string CustomerId => _sessionProvider.Session.CustomerId;

        public Task<SorSubscription> GetSubscriptionDetails(SorSubscription subscription)
        {
            // Only the passed subscription's id is used; its other fields are not sent.
            return _subscriptionsClient.GetSubscriptionAsync(CustomerId, subscription.SubscriptionId);
        }

        public Task<Subscription> SorSubscriptionPause(string subscriptionId)
        {
            return _subscriptionsClient.PauseSubscriptionAsync(CustomerId, subscriptionId);
        }

        public Task<Subscription> SorSubscriptionSkip(string subscriptionId)
        {
            return _subscriptionsClient.SkipSubscriptionAsync(CustomerId, subscriptionId);
        }

        public Task<Subscription> SorSubscriptionReactivate(string subscriptionId, ReactivateSubscription reactivateSubscription)
        {
            return _subscriptionsClient.ReactivateSubscriptionAsync(CustomerId, subscriptionId, reactivateSubscription);
        }

        /// <summary>
        /// True once the customer's subscriptions the shop sends back list this one as cancelled.
        /// </summary>
        public Task<Subscription> UpdateSubscriptionShippingAddressWithEmail(CustomerAddress address, string subscriptionId)
        {
            // When the session has no Customer object, the email goes to the client as null.
            return _subscriptionsClient.UpdateShippingAddressAsync(CustomerId, subscriptionId, address, _sessionProvider.Session.Customer?.Email);
        }

        public async Task<bool> CancelSubscription(SorSubscription subscription, string reason)
        {
            var customer = await _subscriptionsClient.CancelSubscriptionAsync(CustomerId, subscription.SubscriptionId, reason);

            // True only when the returned customer lists a subscription with the same id whose
            // status is Canceled. A null customer or a null list gives false through == true, and
            // so does a matching id with any other status.
            return customer?.SorSubscriptions?.Exists(s => s.SubscriptionId == subscription.SubscriptionId
                                                          && s.Status == SubscriptionStatusEnum.Canceled) == true;
        }
    }
}
