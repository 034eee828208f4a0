// Stand-in for MvvmCross.Plugin.Messenger, written from the project's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Base;

namespace MvvmCross.Plugin.Messenger
{
    public abstract class MvxMessage
    {
        protected MvxMessage(object sender)
        {
            Sender = sender ?? throw new ArgumentNullException(nameof(sender));
        }

        public object Sender { get; private set; }
    }

    public enum MvxReference
    {
        Weak,
        Strong
    }

    /// <summary>Returned by Subscribe; disposing it ends the subscription. A weak subscription lives as long as its token.</summary>
    public sealed class MvxSubscriptionToken : IDisposable
    {
        private readonly Action _disposeMe;
        private readonly object[] _dependentObjects;

        public MvxSubscriptionToken(Guid id, Action disposeMe, params object[] dependentObjects)
        {
            Id = id;
            _disposeMe = disposeMe;
            _dependentObjects = dependentObjects;
        }

        public Guid Id { get; private set; }

        public void Dispose()
        {
            _disposeMe?.Invoke();
        }
    }

    public interface IMvxMessenger
    {
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null)
            where TMessage : MvxMessage;
        MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null)
            where TMessage : MvxMessage;
        MvxSubscriptionToken SubscribeOnThreadPoolThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null)
            where TMessage : MvxMessage;
        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
        void Publish(MvxMessage message);
        void Publish(MvxMessage message, Type messageType);
        void RequestPurge(Type messageType);
    }

    /// <summary>
    /// Delivers a published message to the live subscriptions for its exact type: on the
    /// publishing thread, through the main-thread dispatcher, or on the thread pool, as each
    /// subscribed. Weak subscriptions drop out once their token is collected.
    /// </summary>
    public class MvxMessengerHub : IMvxMessenger
    {
        private enum Runner
        {
            Publisher,
            MainThread,
            ThreadPool
        }

        private sealed class Subscription
        {
            private readonly WeakReference _weak;
            private readonly Delegate _strong;

            public Subscription(Guid id, Delegate action, MvxReference reference, Runner runner, string tag)
            {
                Id = id;
                Runner = runner;
                Tag = tag;
                if (reference == MvxReference.Strong)
                    _strong = action;
                else
                    _weak = new WeakReference(action);
            }

            public Guid Id { get; }
            public Runner Runner { get; }
            /// <summary>
            /// The tag is stored but never read in this stub, while MvvmCross's messenger can query
            /// subscriptions by tag, for example through HasSubscriptionsForTag.
            /// </summary>
            public string Tag { get; }
            public Delegate Action => _strong ?? (Delegate)_weak.Target;
            public bool IsAlive => _strong != null || _weak.IsAlive;
        }

        private readonly object _lock = new object();
        private readonly Dictionary<Type, Dictionary<Guid, Subscription>> _subscriptions =
            new Dictionary<Type, Dictionary<Guid, Subscription>>();

        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null)
            where TMessage : MvxMessage
            => Add(deliveryAction, reference, Runner.Publisher, tag);

        public MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null)
            where TMessage : MvxMessage
            => Add(deliveryAction, reference, Runner.MainThread, tag);

        public MvxSubscriptionToken SubscribeOnThreadPoolThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null)
            where TMessage : MvxMessage
            => Add(deliveryAction, reference, Runner.ThreadPool, tag);

        private MvxSubscriptionToken Add<TMessage>(Action<TMessage> deliveryAction, MvxReference reference, Runner runner, string tag)
            where TMessage : MvxMessage
        {
            if (deliveryAction == null)
                throw new ArgumentNullException(nameof(deliveryAction));

            var id = Guid.NewGuid();
            lock (_lock)
            {
                if (!_subscriptions.TryGetValue(typeof(TMessage), out var byId))
                    _subscriptions[typeof(TMessage)] = byId = new Dictionary<Guid, Subscription>();
                byId[id] = new Subscription(id, deliveryAction, reference, runner, tag);
            }

            return new MvxSubscriptionToken(id, () => Remove(typeof(TMessage), id), deliveryAction);
        }

        private void Remove(Type messageType, Guid id)
        {
            lock (_lock)
            {
                if (_subscriptions.TryGetValue(messageType, out var byId))
                    byId.Remove(id);
            }
        }

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
            => Publish((MvxMessage)message);

        public void Publish(MvxMessage message)
            => Publish(message, message?.GetType());

        /// <summary>Delivers the message to the subscribers of messageType.</summary>
        public void Publish(MvxMessage message, Type messageType)
        {
            if (message == null)
                throw new ArgumentNullException(nameof(message));

            List<Subscription> live;
            lock (_lock)
            {
                if (!_subscriptions.TryGetValue(messageType, out var byId))
                    return;
                live = byId.Values.ToList();
            }

            foreach (var subscription in live)
            {
                var action = subscription.Action;
                if (action == null)
                {
                    Remove(messageType, subscription.Id);
                    continue;
                }

                switch (subscription.Runner)
                {
                    case Runner.MainThread:
                        MvxMainThreadAsyncDispatcher.Current.ExecuteOnMainThreadAsync(() => Deliver(action, message));
                        break;
                    case Runner.ThreadPool:
                        Task.Run(() => Deliver(action, message));
                        break;
                    default:
                        Deliver(action, message);
                        break;
                }
            }
        }

        private static void Deliver(Delegate action, MvxMessage message)
        {
            try
            {
                action.DynamicInvoke(message);
            }
            catch (System.Reflection.TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        public void RequestPurge(Type messageType)
        {
            lock (_lock)
            {
                if (!_subscriptions.TryGetValue(messageType, out var byId))
                    return;
                foreach (var dead in byId.Values.Where(s => !s.IsAlive).Select(s => s.Id).ToList())
                    byId.Remove(dead);
            }
        }
    }
}
