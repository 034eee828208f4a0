// Stand-in for MvvmCross.Binding.BindingContext (binding contexts and the fluent binding API), written from the project's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MvvmCross.Binding.Binders;
using MvvmCross.Binding.Bindings;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContext : IDisposable
    {
        object DataContext { get; set; }
        event EventHandler DataContextChanged;
        void DelayBind(Action action);
        void RegisterBinding(object target, IMvxUpdateableBinding binding);
        void ClearBindings(object target);
        void ClearAllBindings();
    }

    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; set; }
    }

    /// <summary>
    /// Holds a view's bindings and its data context (the view model). Setting the data context
    /// rebinds every binding to it, runs the actions given to DelayBind (once) and raises
    /// DataContextChanged.
    /// </summary>
    public class MvxBindingContext : IMvxBindingContext
    {
        private readonly List<(object Target, IMvxUpdateableBinding Binding)> _bindings = new List<(object, IMvxUpdateableBinding)>();
        private readonly List<Action> _delayedActions = new List<Action>();
        private object _dataContext;

        public MvxBindingContext()
        {
        }

        public MvxBindingContext(object dataContext)
        {
            _dataContext = dataContext;
        }

        public event EventHandler DataContextChanged;

        public object DataContext
        {
            get => _dataContext;
            set
            {
                if (ReferenceEquals(_dataContext, value))
                    return;
                _dataContext = value;
                OnDataContextChange();
                DataContextChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected virtual void OnDataContextChange()
        {
            foreach (var (_, binding) in _bindings.ToList())
                binding.DataContext = _dataContext;

            if (_dataContext == null)
                return;
            var actions = _delayedActions.ToList();
            _delayedActions.Clear();
            foreach (var action in actions)
                action();
        }

        /// <summary>Runs the action when there is a data context (now, if there is one already).</summary>
        public virtual void DelayBind(Action action)
        {
            if (_dataContext != null)
                action();
            else
                _delayedActions.Add(action);
        }

        public virtual void RegisterBinding(object target, IMvxUpdateableBinding binding)
        {
            _bindings.Add((target, binding));
            binding.DataContext = _dataContext;
        }

        public virtual void ClearBindings(object target)
        {
            foreach (var entry in _bindings.Where(b => ReferenceEquals(b.Target, target)).ToList())
            {
                entry.Binding.Dispose();
                _bindings.Remove(entry);
            }
        }

        public virtual void ClearAllBindings()
        {
            foreach (var (_, binding) in _bindings)
                binding.Dispose();
            _bindings.Clear();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                ClearAllBindings();
                _delayedActions.Clear();
            }
        }
    }

    /// <summary>The context the platforms' views use; here bindings are made as they are applied.</summary>
    public class MvxTaskBasedBindingContext : MvxBindingContext
    {
        /// <summary>
        /// This stub builds and registers every binding at once on the calling thread, exactly as
        /// MvxBindingContext does. MvvmCross's task-based context instead builds bindings on a
        /// background task and applies them on the main thread.
        /// </summary>
        public MvxTaskBasedBindingContext()
        {
        }

        public MvxTaskBasedBindingContext(object dataContext)
            : base(dataContext)
        {
        }
    }

    /// <summary>Where bindings find their factories, converters and default names (the setup registers them).</summary>
    public static class MvxBindingServices
    {
        private static readonly MvxTargetBindingFactoryRegistry DefaultFactory = new MvxTargetBindingFactoryRegistry();
        private static readonly MvxValueConverterRegistry DefaultConverters = new MvxValueConverterRegistry();
        private static readonly MvxBindingNameRegistry DefaultNames = new MvxBindingNameRegistry();

        public static IMvxTargetBindingFactory TargetBindingFactory
            => Mvx.IoCProvider.TryResolve<IMvxTargetBindingFactory>(out var factory) ? factory : DefaultFactory;

        public static IMvxValueConverterLookup ValueConverterLookup
            => Mvx.IoCProvider.TryResolve<IMvxValueConverterLookup>(out var lookup) ? lookup : DefaultConverters;

        public static IMvxBindingNameLookup BindingNameLookup
            => Mvx.IoCProvider.TryResolve<IMvxBindingNameLookup>(out var lookup) ? lookup : DefaultNames;
    }

    public abstract class MvxBaseFluentBindingDescription<TTarget> where TTarget : class
    {
        protected MvxBaseFluentBindingDescription(IMvxBindingContextOwner bindingContextOwner, TTarget target)
        {
            BindingContextOwner = bindingContextOwner;
            Target = target;
            Description = new MvxBindingDescription { Target = target };
        }

        protected IMvxBindingContextOwner BindingContextOwner { get; }
        protected TTarget Target { get; }

        /// <summary>What Apply will bind; open so view-side helpers can describe a binding further.</summary>
        public MvxBindingDescription Description { get; }

        protected void SetFor(string targetName) => Description.TargetName = targetName;

        protected void SetFor(Expression<Func<TTarget, object>> targetProperty)
        {
            var body = Unwrap(targetProperty.Body);
            if (body is MemberExpression || body is ParameterExpression)
            {
                Description.TargetName = MvxPropertyPath.FromBody(body);
                return;
            }

            // A call such as v => v.BindClick() names the binding by the string it returns.
            if (Target == null)
                return;
            var name = targetProperty.Compile()(Target);
            Description.TargetName = name as string ?? name?.ToString();
        }

        protected void SetTo(string sourcePath) => Description.SourcePath = sourcePath;

        protected void SetConverter(IMvxValueConverter converter, object parameter)
        {
            Description.Converter = converter;
            Description.ConverterParameter = parameter;
        }

        protected void SetConverter(string converterName, object parameter)
        {
            var converter = MvxBindingServices.ValueConverterLookup.Find(converterName);
            if (converter == null)
                MvxBindingLog.Warning("no value converter named '{0}'", converterName);
            SetConverter(converter, parameter);
        }

        protected void SetFallback(object fallback)
        {
            Description.FallbackValue = fallback;
            Description.HasFallbackValue = true;
        }

        internal static Expression Unwrap(Expression body)
        {
            while (body is UnaryExpression unary && (unary.NodeType == ExpressionType.Convert || unary.NodeType == ExpressionType.ConvertChecked))
                body = unary.Operand;
            return body;
        }

        /// <summary>Makes the binding in the owner's context, for the target's default name when none was given.</summary>
        public void Apply()
        {
            if (Target == null)
            {
                MvxBindingLog.Warning("binding of {0} to '{1}' has no target view", BindingContextOwner.GetType().Name, Description.SourcePath);
                return;
            }
            if (string.IsNullOrEmpty(Description.TargetName))
                Description.TargetName = MvxBindingServices.BindingNameLookup.DefaultFor(Target.GetType());
            if (string.IsNullOrEmpty(Description.TargetName))
            {
                MvxBindingLog.Warning("no target name for a binding on {0}", Target.GetType().Name);
                return;
            }

            var context = BindingContextOwner.BindingContext;
            if (context == null)
            {
                MvxBindingLog.Warning("{0} has no binding context", BindingContextOwner.GetType().Name);
                return;
            }

            context.RegisterBinding(Target, new MvxFullBinding(Description, MvxBindingServices.TargetBindingFactory));
        }
    }

    /// <summary>One binding of a set: Bind(view).For(v => v.Text).To(vm => vm.Name).WithConversion(...).</summary>
    public class MvxFluentBindingDescription<TTarget, TSource> : MvxBaseFluentBindingDescription<TTarget> where TTarget : class
    {
        public MvxFluentBindingDescription(IMvxBindingContextOwner bindingContextOwner, TTarget target)
            : base(bindingContextOwner, target)
        {
        }

        public MvxFluentBindingDescription<TTarget, TSource> For(string targetPropertyName)
        {
            SetFor(targetPropertyName);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> For(Expression<Func<TTarget, object>> targetProperty)
        {
            SetFor(targetProperty);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(string sourcePropertyPath)
        {
            SetTo(sourcePropertyPath);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourceProperty)
        {
            SetTo(MvxPropertyPath.FromBody(Unwrap(sourceProperty.Body)));
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(string converterName, object converterParameter = null)
        {
            SetConverter(converterName, converterParameter);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(IMvxValueConverter converter, object converterParameter = null)
        {
            SetConverter(converter, converterParameter);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion<TValueConverter>(object converterParameter = null)
            where TValueConverter : IMvxValueConverter, new()
        {
            SetConverter(new TValueConverter(), converterParameter);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion<TValueConverter, TConverterParameter>(TConverterParameter converterParameter)
            where TValueConverter : IMvxValueConverter, new()
        {
            SetConverter(new TValueConverter(), converterParameter);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> WithFallback(object fallback)
        {
            SetFallback(fallback);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> Mode(MvxBindingMode mode)
        {
            Description.Mode = mode;
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> OneWay() => Mode(MvxBindingMode.OneWay);
        public MvxFluentBindingDescription<TTarget, TSource> TwoWay() => Mode(MvxBindingMode.TwoWay);
        public MvxFluentBindingDescription<TTarget, TSource> OneTime() => Mode(MvxBindingMode.OneTime);
        public MvxFluentBindingDescription<TTarget, TSource> OneWayToSource() => Mode(MvxBindingMode.OneWayToSource);
    }

    /// <summary>A binding made on its own (CreateBinding(view)); its source type is given with To&lt;TSource&gt;.</summary>
    public class MvxFluentBindingDescription<TTarget> : MvxBaseFluentBindingDescription<TTarget> where TTarget : class
    {
        public MvxFluentBindingDescription(IMvxBindingContextOwner bindingContextOwner, TTarget target)
            : base(bindingContextOwner, target)
        {
        }

        public MvxFluentBindingDescription<TTarget> For(string targetPropertyName)
        {
            SetFor(targetPropertyName);
            return this;
        }

        public MvxFluentBindingDescription<TTarget> For(Expression<Func<TTarget, object>> targetProperty)
        {
            SetFor(targetProperty);
            return this;
        }

        public MvxFluentBindingDescription<TTarget> To(string sourcePropertyPath)
        {
            SetTo(sourcePropertyPath);
            return this;
        }

        public MvxFluentBindingDescription<TTarget> To<TSource>(Expression<Func<TSource, object>> sourceProperty)
        {
            SetTo(MvxPropertyPath.FromBody(Unwrap(sourceProperty.Body)));
            return this;
        }

        public MvxFluentBindingDescription<TTarget> WithConversion(string converterName, object converterParameter = null)
        {
            SetConverter(converterName, converterParameter);
            return this;
        }

        public MvxFluentBindingDescription<TTarget> WithConversion(IMvxValueConverter converter, object converterParameter = null)
        {
            SetConverter(converter, converterParameter);
            return this;
        }

        public MvxFluentBindingDescription<TTarget> WithConversion<TValueConverter>(object converterParameter = null)
            where TValueConverter : IMvxValueConverter, new()
        {
            SetConverter(new TValueConverter(), converterParameter);
            return this;
        }

        public MvxFluentBindingDescription<TTarget> WithFallback(object fallback)
        {
            SetFallback(fallback);
            return this;
        }

        public MvxFluentBindingDescription<TTarget> Mode(MvxBindingMode mode)
        {
            Description.Mode = mode;
            return this;
        }

        public MvxFluentBindingDescription<TTarget> OneWay() => Mode(MvxBindingMode.OneWay);
        public MvxFluentBindingDescription<TTarget> TwoWay() => Mode(MvxBindingMode.TwoWay);
        public MvxFluentBindingDescription<TTarget> OneTime() => Mode(MvxBindingMode.OneTime);
    }

    /// <summary>A set of bindings of one owner to a data context of type TSource; Apply makes them all.</summary>
    public class MvxFluentBindingDescriptionSet<TOwningTarget, TSource> : IDisposable
        where TOwningTarget : class, IMvxBindingContextOwner
    {
        private readonly TOwningTarget _owner;
        private readonly List<Action> _applies = new List<Action>();

        public MvxFluentBindingDescriptionSet(TOwningTarget owner)
        {
            _owner = owner;
        }

        /// <summary>The view whose binding context the set's bindings go to.</summary>
        public TOwningTarget Owner => _owner;

        public MvxFluentBindingDescription<TOwningTarget, TSource> Bind()
            => Bind(_owner);

        public MvxFluentBindingDescription<TChildTarget, TSource> Bind<TChildTarget>(TChildTarget childTarget)
            where TChildTarget : class
        {
            var description = new MvxFluentBindingDescription<TChildTarget, TSource>(_owner, childTarget);
            _applies.Add(description.Apply);
            return description;
        }

        public virtual void Apply()
        {
            foreach (var apply in _applies)
                apply();
            _applies.Clear();
        }

        /// <summary>Leaving a using block applies the bindings not yet applied.</summary>
        public void Dispose() => Apply();
    }

    /// <summary>Reads a property path ("A.B", "Items[0].Name") out of a lambda body.</summary>
    internal static class MvxPropertyPath
    {
        public static string FromBody(Expression body)
        {
            var parts = new List<string>();
            var current = MvxBaseFluentBindingDescription<object>.Unwrap(body);
            while (current != null && !(current is ParameterExpression))
            {
                switch (current)
                {
                    case MemberExpression member:
                        parts.Insert(0, member.Member.Name);
                        current = MvxBaseFluentBindingDescription<object>.Unwrap(member.Expression);
                        break;
                    case MethodCallExpression call when call.Method.Name == "get_Item" && call.Arguments.Count == 1:
                        parts.Insert(0, "[" + Expression.Lambda(call.Arguments[0]).Compile().DynamicInvoke() + "]");
                        current = MvxBaseFluentBindingDescription<object>.Unwrap(call.Object);
                        break;
                    case BinaryExpression index when index.NodeType == ExpressionType.ArrayIndex:
                        parts.Insert(0, "[" + Expression.Lambda(index.Right).Compile().DynamicInvoke() + "]");
                        current = MvxBaseFluentBindingDescription<object>.Unwrap(index.Left);
                        break;
                    default:
                        throw new ArgumentException($"Property path expected, found {current}");
                }
            }

            var path = string.Empty;
            foreach (var part in parts)
                path = part.StartsWith("[", StringComparison.Ordinal) || path.Length == 0 ? path + part : path + "." + part;
            return path;
        }
    }

    public static class MvxBindingContextOwnerExtensions
    {
        public static MvxFluentBindingDescriptionSet<TTarget, TSource> CreateBindingSet<TTarget, TSource>(this TTarget self)
            where TTarget : class, IMvxBindingContextOwner
            => new MvxFluentBindingDescriptionSet<TTarget, TSource>(self);

        public static MvxFluentBindingDescription<TTarget> CreateBinding<TTarget>(this TTarget self)
            where TTarget : class, IMvxBindingContextOwner
            => new MvxFluentBindingDescription<TTarget>(self, self);

        public static MvxFluentBindingDescription<TTarget> CreateBinding<TTarget>(this IMvxBindingContextOwner self, TTarget target)
            where TTarget : class
            => new MvxFluentBindingDescription<TTarget>(self, target);

        public static void DelayBind(this IMvxBindingContextOwner self, Action bindingAction)
            => self.BindingContext.DelayBind(bindingAction);

        public static void ClearBindings(this IMvxBindingContextOwner self, object target)
            => self.BindingContext?.ClearBindings(target);

        public static void ClearAllBindings(this IMvxBindingContextOwner self)
            => self.BindingContext?.ClearAllBindings();
    }
}
