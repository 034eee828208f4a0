// Stand-in for MvvmCross.WeakSubscription, written from the project's callers.
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Input;

namespace MvvmCross.WeakSubscription
{
    /// <summary>
    /// Listens to an event for a handler whose target is held weakly: once the target is
    /// collected the subscription removes itself. Disposing it removes it at once.
    /// </summary>
    public abstract class MvxWeakEventSubscription<TSource, TEventArgs> : IDisposable
        where TSource : class
        where TEventArgs : EventArgs
    {
        private readonly WeakReference _source;
        private readonly WeakReference _target;
        private readonly MethodInfo _method;
        private readonly Action<object, TEventArgs> _staticHandler;
        private bool _subscribed;

        protected MvxWeakEventSubscription(TSource source, EventHandler<TEventArgs> handler)
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            if (handler == null)
                throw new ArgumentNullException(nameof(handler));

            _source = new WeakReference(source);
            _method = handler.Method;
            if (handler.Target == null)
                _staticHandler = (s, e) => handler(s, e);
            else
                _target = new WeakReference(handler.Target);
        }

        protected void Subscribe()
        {
            if (_source.Target is TSource source)
            {
                AddEventHandler(source);
                _subscribed = true;
            }
        }

        protected abstract void AddEventHandler(TSource source);
        protected abstract void RemoveEventHandler(TSource source);

        protected virtual bool ShouldDeliver(TEventArgs e) => true;

        protected void OnSourceEvent(object sender, TEventArgs e)
        {
            if (!ShouldDeliver(e))
                return;

            if (_staticHandler != null)
            {
                _staticHandler(sender, e);
                return;
            }

            var target = _target.Target;
            if (target == null)
            {
                Dispose();
                return;
            }
            _method.Invoke(target, new object[] { sender, e });
        }

        public void Dispose()
        {
            if (!_subscribed)
                return;
            _subscribed = false;
            if (_source.Target is TSource source)
                RemoveEventHandler(source);
        }
    }

    public class MvxNotifyPropertyChangedEventSubscription : MvxWeakEventSubscription<INotifyPropertyChanged, PropertyChangedEventArgs>
    {
        public MvxNotifyPropertyChangedEventSubscription(INotifyPropertyChanged source, EventHandler<PropertyChangedEventArgs> handler)
            : base(source, handler)
        {
            Subscribe();
        }

        protected override void AddEventHandler(INotifyPropertyChanged source) => source.PropertyChanged += OnPropertyChanged;

        protected override void RemoveEventHandler(INotifyPropertyChanged source) => source.PropertyChanged -= OnPropertyChanged;

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e) => OnSourceEvent(sender, e);
    }

    /// <summary>Delivers only the changes of one property (or of all, when the name is empty).</summary>
    public class MvxNamedNotifyPropertyChangedEventSubscription<T> : MvxNotifyPropertyChangedEventSubscription
    {
        private readonly string _propertyName;

        public MvxNamedNotifyPropertyChangedEventSubscription(INotifyPropertyChanged source, Expression<Func<T>> property,
            EventHandler<PropertyChangedEventArgs> handler)
            : this(source, NameOf(property), handler)
        {
        }

        public MvxNamedNotifyPropertyChangedEventSubscription(INotifyPropertyChanged source, string propertyName,
            EventHandler<PropertyChangedEventArgs> handler)
            : base(source, handler)
        {
            _propertyName = propertyName;
        }

        protected override bool ShouldDeliver(PropertyChangedEventArgs e)
            => string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == _propertyName;

        private static string NameOf(Expression<Func<T>> property)
        {
            var body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
            return (body as MemberExpression)?.Member.Name
                   ?? throw new ArgumentException("Expected a property access such as () => x.Property", nameof(property));
        }
    }

    public class MvxNotifyCollectionChangedEventSubscription : MvxWeakEventSubscription<INotifyCollectionChanged, NotifyCollectionChangedEventArgs>
    {
        public MvxNotifyCollectionChangedEventSubscription(INotifyCollectionChanged source, EventHandler<NotifyCollectionChangedEventArgs> handler)
            : base(source, handler)
        {
            Subscribe();
        }

        protected override void AddEventHandler(INotifyCollectionChanged source) => source.CollectionChanged += OnCollectionChanged;

        protected override void RemoveEventHandler(INotifyCollectionChanged source) => source.CollectionChanged -= OnCollectionChanged;

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => OnSourceEvent(sender, e);
    }

    public class MvxCanExecuteChangedEventSubscription : MvxWeakEventSubscription<ICommand, EventArgs>
    {
        public MvxCanExecuteChangedEventSubscription(ICommand source, EventHandler<EventArgs> handler)
            : base(source, handler)
        {
            Subscribe();
        }

        protected override void AddEventHandler(ICommand source) => source.CanExecuteChanged += OnCanExecuteChanged;

        protected override void RemoveEventHandler(ICommand source) => source.CanExecuteChanged -= OnCanExecuteChanged;

        private void OnCanExecuteChanged(object sender, EventArgs e) => OnSourceEvent(sender, e);
    }

    public static class MvxWeakSubscriptionExtensions
    {
        public static MvxNotifyPropertyChangedEventSubscription WeakSubscribe(this INotifyPropertyChanged source,
            EventHandler<PropertyChangedEventArgs> eventHandler)
            => new MvxNotifyPropertyChangedEventSubscription(source, eventHandler);

        public static MvxNamedNotifyPropertyChangedEventSubscription<T> WeakSubscribe<T>(this INotifyPropertyChanged source,
            Expression<Func<T>> property, EventHandler<PropertyChangedEventArgs> eventHandler)
            => new MvxNamedNotifyPropertyChangedEventSubscription<T>(source, property, eventHandler);

        public static MvxNotifyCollectionChangedEventSubscription WeakSubscribe(this INotifyCollectionChanged source,
            EventHandler<NotifyCollectionChangedEventArgs> eventHandler)
            => new MvxNotifyCollectionChangedEventSubscription(source, eventHandler);

        public static MvxCanExecuteChangedEventSubscription WeakSubscribe(this ICommand source, EventHandler<EventArgs> eventHandler)
            => new MvxCanExecuteChangedEventSubscription(source, eventHandler);
    }
}
