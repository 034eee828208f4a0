// Stand-in for MvvmCross.Binding.Bindings.Target (target bindings), written from the project's callers.
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Input;

namespace MvvmCross.Binding.Bindings.Target
{
    public class MvxTargetChangedEventArgs : EventArgs
    {
        public MvxTargetChangedEventArgs(object value)
        {
            Value = value;
        }

        public object Value { get; private set; }
    }

    /// <summary>The view end of a binding: takes values from the source and reports the view's changes.</summary>
    public interface IMvxTargetBinding : IDisposable
    {
        Type TargetType { get; }
        MvxBindingMode DefaultMode { get; }
        void SubscribeToEvents();
        void SetValue(object value);
        event EventHandler<MvxTargetChangedEventArgs> ValueChanged;
    }

    public abstract class MvxTargetBinding : IMvxTargetBinding
    {
        protected MvxTargetBinding(object target)
        {
            Target = target;
        }

        /// <summary>
        /// MvvmCross holds the target through a weak reference, so Target turns null once the view
        /// is collected. This stub holds it strongly, so Target is null only when the constructor
        /// was given null, or given an object of the wrong type in the generic converting binding.
        /// </summary>
        protected object Target { get; private set; }

        public abstract Type TargetType { get; }

        public virtual MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        /// <summary>Called once the binding has set its first value; a two-way binding hooks the view's events here.</summary>
        public virtual void SubscribeToEvents()
        {
        }

        public abstract void SetValue(object value);

        public event EventHandler<MvxTargetChangedEventArgs> ValueChanged;

        protected virtual void FireValueChanged(object newValue)
        {
            ValueChanged?.Invoke(this, new MvxTargetChangedEventArgs(newValue));
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool isDisposing)
        {
            if (isDisposing)
                ValueChanged = null;
        }
    }

    public abstract class MvxTargetBinding<TTarget, TValue> : MvxTargetBinding where TTarget : class
    {
        protected MvxTargetBinding(TTarget target)
            : base(target)
        {
        }

        protected new TTarget Target => (TTarget)base.Target;

        public override Type TargetType => typeof(TValue);

        public override void SetValue(object value)
        {
            SetValue(value is TValue typed ? typed : (TValue)MvxTargetValue.ConvertTo(value, typeof(TValue)));
        }

        protected abstract void SetValue(TValue value);

        protected void FireValueChanged(TValue newValue) => base.FireValueChanged(newValue);
    }

    /// <summary>A target binding that skips setting the view when it has gone or says so.</summary>
    public abstract class MvxConvertingTargetBinding : MvxTargetBinding
    {
        protected MvxConvertingTargetBinding(object target)
            : base(target)
        {
        }

        public override void SetValue(object value)
        {
            var target = Target;
            if (target == null)
                return;
            value = MvxTargetValue.ConvertTo(value, TargetType);
            if (ShouldSkipSetValueForViewSpecificReasons(target, value))
                return;
            SetValueImpl(target, value);
        }

        protected virtual bool ShouldSkipSetValueForViewSpecificReasons(object target, object value) => false;

        protected abstract void SetValueImpl(object target, object value);
    }

    public abstract class MvxConvertingTargetBinding<TTarget, TValue> : MvxTargetBinding<TTarget, TValue> where TTarget : class
    {
        protected MvxConvertingTargetBinding(object target)
            : base(target as TTarget)
        {
        }

        protected override void SetValue(TValue value)
        {
            var target = Target;
            if (target == null)
                return;
            if (ShouldSkipSetValueForViewSpecificReasons(target, value))
                return;
            SetValueImpl(target, value);
        }

        protected virtual bool ShouldSkipSetValueForViewSpecificReasons(TTarget target, TValue value) => false;

        protected abstract void SetValueImpl(TTarget target, TValue value);
    }

    /// <summary>Turns a source value into the type a target takes.</summary>
    public static class MvxTargetValue
    {
        public static object ConvertTo(object value, Type targetType)
        {
            if (targetType == null || targetType == typeof(object))
                return value;
            if (value == null)
                return targetType.IsValueType && Nullable.GetUnderlyingType(targetType) == null
                    ? Activator.CreateInstance(targetType)
                    : null;
            if (targetType.IsInstanceOfType(value))
                return value;

            var underlying = Nullable.GetUnderlyingType(targetType) ?? targetType;
            try
            {
                if (underlying == typeof(string))
                    return System.Convert.ToString(value, System.Globalization.CultureInfo.CurrentUICulture);
                if (underlying.IsEnum)
                    return value is string name ? Enum.Parse(underlying, name, true) : Enum.ToObject(underlying, value);
                // The device's native numbers (nint: page numbers, counts; nfloat: sizes) take any number.
                if (underlying == typeof(nint) && value is IConvertible)
                    return (nint)System.Convert.ToInt64(value, System.Globalization.CultureInfo.CurrentUICulture);
                if (underlying == typeof(System.Runtime.InteropServices.NFloat) && value is IConvertible)
                    return new System.Runtime.InteropServices.NFloat(System.Convert.ToDouble(value, System.Globalization.CultureInfo.CurrentUICulture));
                if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(underlying))
                    return System.Convert.ChangeType(value, underlying, System.Globalization.CultureInfo.CurrentUICulture);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException)
            {
                MvxBindingLog.Warning("cannot turn {0} into {1}", value, targetType.Name);
                return underlying.IsValueType ? Activator.CreateInstance(underlying) : null;
            }
            return value;
        }
    }

    /// <summary>
    /// Binds a property of the view by reflection. It reports the view's changes when the view
    /// raises PropertyChanged for it or an event named after it ("TextChanged", "ValueChanged"
    /// with property "Value", ...), so such a binding can be two-way.
    /// </summary>
    public class MvxPropertyInfoTargetBinding : MvxTargetBinding
    {
        private readonly PropertyInfo _property;
        private EventInfo _changedEvent;
        private Delegate _changedHandler;
        private bool _subscribed;

        public MvxPropertyInfoTargetBinding(object target, PropertyInfo property)
            : base(target)
        {
            _property = property;
        }

        public override Type TargetType => _property.PropertyType;

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public override void SetValue(object value)
        {
            if (Target == null || !_property.CanWrite)
                return;
            _property.SetValue(Target, MvxTargetValue.ConvertTo(value, _property.PropertyType));
        }

        /// <summary>
        /// In MvvmCross, MvxPropertyInfoTargetBinding only sets the property; hooking a
        /// "&lt;Property&gt;Changed" event belongs to MvxWithEventPropertyInfoTargetBinding, whose
        /// default mode is TwoWay. This stub hooks the event and PropertyChanged here but keeps
        /// DefaultMode at OneWay, so MvxFullBinding listens only when the description asks for
        /// TwoWay or OneWayToSource.
        /// </summary>
        public override void SubscribeToEvents()
        {
            if (_subscribed || Target == null)
                return;
            _subscribed = true;

            if (Target is INotifyPropertyChanged notifying)
                notifying.PropertyChanged += OnTargetPropertyChanged;

            _changedEvent = Target.GetType().GetEvent(_property.Name + "Changed", BindingFlags.Public | BindingFlags.Instance);
            if (_changedEvent?.EventHandlerType == null)
                return;

            var invoke = _changedEvent.EventHandlerType.GetMethod("Invoke");
            var parameters = invoke?.GetParameters();
            if (invoke == null || invoke.ReturnType != typeof(void) || parameters.Length != 2)
                return;

            // Builds (sender, args) => OnTargetEvent() for whatever EventArgs type the event uses.
            var senderParameter = System.Linq.Expressions.Expression.Parameter(parameters[0].ParameterType, "sender");
            var argsParameter = System.Linq.Expressions.Expression.Parameter(parameters[1].ParameterType, "args");
            var call = System.Linq.Expressions.Expression.Call(System.Linq.Expressions.Expression.Constant(this),
                typeof(MvxPropertyInfoTargetBinding).GetMethod(nameof(OnTargetEvent), BindingFlags.NonPublic | BindingFlags.Instance));
            _changedHandler = System.Linq.Expressions.Expression.Lambda(_changedEvent.EventHandlerType, call, senderParameter, argsParameter).Compile();
            _changedEvent.AddEventHandler(Target, _changedHandler);
        }

        private void OnTargetPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == _property.Name)
                OnTargetEvent();
        }

        private void OnTargetEvent()
        {
            if (Target != null && _property.CanRead)
                FireValueChanged(_property.GetValue(Target));
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && Target != null)
            {
                if (Target is INotifyPropertyChanged notifying)
                    notifying.PropertyChanged -= OnTargetPropertyChanged;
                if (_changedEvent != null && _changedHandler != null)
                    _changedEvent.RemoveEventHandler(Target, _changedHandler);
            }
            base.Dispose(isDisposing);
        }
    }

    /// <summary>Binds an event of the view to a command: raising the event executes the bound command.</summary>
    public class MvxEventNameTargetBinding : MvxTargetBinding
    {
        private readonly EventInfo _event;
        private readonly Delegate _handler;
        private ICommand _command;

        public MvxEventNameTargetBinding(object target, EventInfo eventInfo)
            : base(target)
        {
            _event = eventInfo;
            var invoke = eventInfo.EventHandlerType.GetMethod("Invoke");
            var parameters = Array.ConvertAll(invoke.GetParameters(),
                p => System.Linq.Expressions.Expression.Parameter(p.ParameterType, p.Name));
            var call = System.Linq.Expressions.Expression.Call(System.Linq.Expressions.Expression.Constant(this),
                typeof(MvxEventNameTargetBinding).GetMethod(nameof(OnEvent), BindingFlags.NonPublic | BindingFlags.Instance));
            _handler = System.Linq.Expressions.Expression.Lambda(eventInfo.EventHandlerType, call, parameters).Compile();
            _event.AddEventHandler(target, _handler);
        }

        public override Type TargetType => typeof(ICommand);

        public override MvxBindingMode DefaultMode => MvxBindingMode.OneWay;

        public override void SetValue(object value)
        {
            _command = value as ICommand;
        }

        private void OnEvent()
        {
            if (_command != null && _command.CanExecute(null))
                _command.Execute(null);
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && Target != null)
                _event.RemoveEventHandler(Target, _handler);
            base.Dispose(isDisposing);
        }
    }
}
