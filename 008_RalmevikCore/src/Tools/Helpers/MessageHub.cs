/*
 * Extends the MvvmCross messenger with a subscription call that replaces an earlier one instead of
 * adding another.
 */
using System;
using System.Collections.Generic;
using Ralmevik.Core.Interfaces;
using MvvmCross.Plugin.Messenger;

namespace Ralmevik.Core.Tools.Helpers
{
    public class MessageHub : MvxMessengerHub, IMessageHub
    {
        private static readonly object _lock = new object();
        /// <summary>
        /// Static, so the slots are shared by every MessageHub instance, guarded by the static
        /// lock.
        /// </summary>
        private static readonly Dictionary<string, MvxSubscriptionToken> _subscriptions = new Dictionary<string, MvxSubscriptionToken>();

        public MvxSubscriptionToken SubscribeOnlyOnce<TStoreMessage>(object subscriber, Action<TStoreMessage> action, bool onMainThread = false) where TStoreMessage : MvxMessage
        {
            lock (_lock)
            {
                // The key uses only type names, so two subscribers of the same class share one
                // slot and the later call replaces the earlier subscription.
                var key = $"{subscriber.GetType().Name}-{typeof(TStoreMessage).Name}";
                _subscriptions.TryGetValue(key, out MvxSubscriptionToken subscription);

                subscription?.Dispose();

                if (onMainThread)
                    subscription = SubscribeOnMainThread(action);
                else
                    subscription = Subscribe(action);

                _subscriptions[key] = subscription;

                // Asks the hub to purge dead subscriptions for this message type after the swap.
                RequestPurge(typeof(TStoreMessage));

                return subscription;
            }
        }
    }
}
