/*
 * Declares and implements the calls for one customer's subscriptions, all under
 * EndpointDefinitions.Customers at {customerId}/subscriptions/{subscriptionId}. The single read is
 * a GET that answers with a SorSubscription. The five changes all go through PostActionAsync,
 * which adds the action name as a last path segment, sends a POST and reads back a Subscription.
 * No state is kept between calls, so the client itself sets no order of calls.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL.Clients;
using Ralmevik.SAL.Interfaces;

namespace Ralmevik.SAL.Salesforce
{
    /// <summary>
    /// A customer's smart-order-refill subscriptions, under customers/{customerId}/subscriptions.
    /// Each change answers with the customer's updated subscriptions.
    /// </summary>
    public interface ISubscriptionsClient
    {
        /// <summary>
        /// The read answers with SorSubscription, a different type from the Subscription that every
        /// action returns.
        /// </summary>
        Task<SorSubscription> GetSubscriptionAsync(string customerId, string subscriptionId, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// Pause and skip take no input beyond the two ids.
        /// </summary>
        Task<Subscription> PauseSubscriptionAsync(string customerId, string subscriptionId, CancellationToken token = default(CancellationToken));

        Task<Subscription> SkipSubscriptionAsync(string customerId, string subscriptionId, CancellationToken token = default(CancellationToken));

        Task<Subscription> ReactivateSubscriptionAsync(string customerId, string subscriptionId, ReactivateSubscription body, CancellationToken token = default(CancellationToken));

        /// <summary>
        /// reason travels in the request body, not in the path or the query.
        /// </summary>
        Task<Subscription> CancelSubscriptionAsync(string customerId, string subscriptionId, string reason, CancellationToken token = default(CancellationToken));

        Task<Subscription> UpdateShippingAddressAsync(string customerId, string subscriptionId, CustomerAddress address, string email, CancellationToken token = default(CancellationToken));
    }

    public class SubscriptionsClient : SalesforceClient, ISubscriptionsClient
    {
        private const string SubscriptionsSegment = "subscriptions";

        public SubscriptionsClient(IEnvironmentConfig configuration, ISecureStorageProvider secureStorage, IConnectionStatusProvider connectionStatusProvider) : base(configuration, secureStorage, connectionStatusProvider)
        {
        }

        /// <summary>
        /// Named arguments skip the query, so this GET sends only the three path segments.
        /// </summary>
        public Task<SorSubscription> GetSubscriptionAsync(string customerId, string subscriptionId, CancellationToken token = default(CancellationToken))
        {
            var segments = new string[] { customerId, SubscriptionsSegment, subscriptionId };
            return RequestDataAsync<SorSubscription>(EndpointDefinitions.Customers, HttpMethod.Get, segments: segments, token: token);
        }

        public Task<Subscription> PauseSubscriptionAsync(string customerId, string subscriptionId, CancellationToken token = default(CancellationToken))
            => PostActionAsync(customerId, subscriptionId, "pause", new { }, token);

        public Task<Subscription> SkipSubscriptionAsync(string customerId, string subscriptionId, CancellationToken token = default(CancellationToken))
            => PostActionAsync(customerId, subscriptionId, "skip", new { }, token);

        public Task<Subscription> ReactivateSubscriptionAsync(string customerId, string subscriptionId, ReactivateSubscription body, CancellationToken token = default(CancellationToken))
            => PostActionAsync(customerId, subscriptionId, "reactivate", body, token);

        public Task<Subscription> CancelSubscriptionAsync(string customerId, string subscriptionId, string reason, CancellationToken token = default(CancellationToken))
            => PostActionAsync(customerId, subscriptionId, "cancel", new { reason }, token);

        public Task<Subscription> UpdateShippingAddressAsync(string customerId, string subscriptionId, CustomerAddress address, string email, CancellationToken token = default(CancellationToken))
            => PostActionAsync(customerId, subscriptionId, "shipping_address", new { address, email }, token);

        private Task<Subscription> PostActionAsync(string customerId, string subscriptionId, string action, object body, CancellationToken token)
        {
            // For example, "pause" for customer c1 and subscription s9 gives the segments c1,
            // subscriptions, s9, pause.
            var segments = new string[] { customerId, SubscriptionsSegment, subscriptionId, action };
            return RequestDataAsync<Subscription>(EndpointDefinitions.Customers, HttpMethod.Post, segments: segments, body: body, token: token);
        }
    }
}
