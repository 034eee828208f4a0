// Stand-in for MvvmCross.IoC (the IoC container), written from the project's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MvvmCross.Exceptions;

namespace MvvmCross.IoC
{
    public interface IMvxIoCProvider
    {
        bool CanResolve<T>() where T : class;
        bool CanResolve(Type type);
        T Resolve<T>() where T : class;
        object Resolve(Type type);
        bool TryResolve<T>(out T resolved) where T : class;
        bool TryResolve(Type type, out object resolved);

        T IoCConstruct<T>() where T : class;
        object IoCConstruct(Type type);
        object IoCConstruct(Type type, params object[] arguments);

        void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom;
        void RegisterType(Type tFrom, Type tTo);

        void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class;
        void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class;
        void RegisterSingleton(Type tInterface, object theObject);
        void RegisterSingleton(Type tInterface, Func<object> theConstructor);

        void LazyConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface;
        TInterface ConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface;
    }

    /// <summary>
    /// A small container: types map to a factory (new instance each time) or to a singleton
    /// (made now, or lazily on the first resolve). Construction injects the constructor's
    /// parameters from the container, choosing the public constructor with the most parameters
    /// that can all be resolved.
    /// </summary>
    public class MvxIoCProvider : IMvxIoCProvider
    {
        private readonly object _lock = new object();
        private readonly Dictionary<Type, IResolver> _resolvers = new Dictionary<Type, IResolver>();
        [ThreadStatic] private static Stack<Type> _resolving;

        /// <summary>Makes a new, empty container and makes it the one Mvx.IoCProvider answers.</summary>
        public static IMvxIoCProvider Initialize()
        {
            var provider = new MvxIoCProvider();
            Mvx.IoCProvider = provider;
            provider.RegisterSingleton<IMvxIoCProvider>(provider);
            return provider;
        }

        private interface IResolver
        {
            object Resolve();
        }

        private sealed class FuncResolver : IResolver
        {
            private readonly Func<object> _func;
            public FuncResolver(Func<object> func) { _func = func; }
            public object Resolve() => _func();
        }

        private sealed class SingletonResolver : IResolver
        {
            private readonly object _gate = new object();
            private Func<object> _factory;
            private object _instance;
            private bool _made;

            public SingletonResolver(object instance) { _instance = instance; _made = true; }
            public SingletonResolver(Func<object> factory) { _factory = factory; }

            public object Resolve()
            {
                if (_made)
                    return _instance;
                lock (_gate)
                {
                    if (!_made)
                    {
                        _instance = _factory();
                        _made = true;
                        _factory = null;
                    }
                    return _instance;
                }
            }
        }

        private void Set(Type type, IResolver resolver)
        {
            lock (_lock)
                _resolvers[type] = resolver;
        }

        private bool TryGet(Type type, out IResolver resolver)
        {
            lock (_lock)
                return _resolvers.TryGetValue(type, out resolver);
        }

        public bool CanResolve<T>() where T : class => CanResolve(typeof(T));

        public bool CanResolve(Type type)
        {
            lock (_lock)
                return _resolvers.ContainsKey(type);
        }

        public T Resolve<T>() where T : class => (T)Resolve(typeof(T));

        public object Resolve(Type type)
        {
            if (!TryResolve(type, out var resolved))
                throw new MvxIoCResolveException("Failed to resolve type {0}", type.FullName);
            return resolved;
        }

        public bool TryResolve<T>(out T resolved) where T : class
        {
            var ok = TryResolve(typeof(T), out var obj);
            resolved = ok ? (T)obj : null;
            return ok;
        }

        public bool TryResolve(Type type, out object resolved)
        {
            if (TryGet(type, out var resolver))
            {
                resolved = resolver.Resolve();
                return true;
            }

            resolved = null;
            return false;
        }

        public T IoCConstruct<T>() where T : class => (T)IoCConstruct(typeof(T));

        public object IoCConstruct(Type type) => IoCConstruct(type, Array.Empty<object>());

        /// <summary>
        /// Builds the type with the given arguments taking the constructor parameters they fit
        /// (in order of the parameters, each argument used once) and the container supplying the
        /// rest.
        /// </summary>
        public object IoCConstruct(Type type, params object[] arguments)
        {
            arguments ??= Array.Empty<object>();
            _resolving ??= new Stack<Type>();
            if (_resolving.Contains(type))
                throw new MvxIoCResolveException("Circular dependency while constructing {0}", type.FullName);

            _resolving.Push(type);
            try
            {
                var constructors = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance)
                                       .OrderByDescending(c => c.GetParameters().Length);
                var failures = new List<string>();
                // Falling back to a constructor with fewer parameters is this stub's own rule.
                // MvvmCross takes only the public constructor with the most parameters and throws
                // when one of its parameters cannot be supplied.
                foreach (var constructor in constructors)
                {
                    if (TryGetParameterValues(constructor, arguments, out var values, out var missing))
                        return constructor.Invoke(values);
                    failures.Add(missing);
                }

                throw new MvxIoCResolveException("Failed to construct {0}: no constructor could be satisfied ({1})",
                    type.FullName, string.Join("; ", failures));
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                throw new MvxIoCResolveException(e.InnerException, "Failed to construct {0}", type.FullName);
            }
            finally
            {
                _resolving.Pop();
            }
        }

        private bool TryGetParameterValues(ConstructorInfo constructor, object[] arguments, out object[] values, out string missing)
        {
            var parameters = constructor.GetParameters();
            values = new object[parameters.Length];
            var used = new bool[arguments.Length];
            missing = null;

            for (var i = 0; i < parameters.Length; i++)
            {
                var parameterType = parameters[i].ParameterType;
                var found = false;
                for (var a = 0; a < arguments.Length; a++)
                {
                    if (!used[a] && arguments[a] != null && parameterType.IsInstanceOfType(arguments[a]))
                    {
                        used[a] = true;
                        values[i] = arguments[a];
                        found = true;
                        break;
                    }
                }

                if (found)
                    continue;

                if (TryResolve(parameterType, out var resolved))
                {
                    values[i] = resolved;
                }
                else if (parameters[i].HasDefaultValue)
                {
                    values[i] = parameters[i].DefaultValue;
                }
                else
                {
                    missing = $"{parameters[i].Name}: {parameterType.FullName}";
                    return false;
                }
            }

            return true;
        }

        public void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom
            => RegisterType(typeof(TFrom), typeof(TTo));

        public void RegisterType(Type tFrom, Type tTo)
            => Set(tFrom, new FuncResolver(() => IoCConstruct(tTo)));

        public void RegisterSingleton<TInterface>(TInterface theObject) where TInterface : class
            => RegisterSingleton(typeof(TInterface), theObject);

        public void RegisterSingleton<TInterface>(Func<TInterface> theConstructor) where TInterface : class
            => Set(typeof(TInterface), new SingletonResolver(() => theConstructor()));

        public void RegisterSingleton(Type tInterface, object theObject)
            => Set(tInterface, new SingletonResolver(theObject));

        public void RegisterSingleton(Type tInterface, Func<object> theConstructor)
            => Set(tInterface, new SingletonResolver(theConstructor));

        public void LazyConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface
            => Set(typeof(TInterface), new SingletonResolver(() => IoCConstruct(typeof(TType))));

        public TInterface ConstructAndRegisterSingleton<TInterface, TType>() where TInterface : class where TType : class, TInterface
        {
            var instance = (TInterface)IoCConstruct(typeof(TType));
            RegisterSingleton(instance);
            return instance;
        }
    }

    /// <summary>Keeps one lazily made instance shared by every service type it is registered under.</summary>
    public class MvxLazySingletonCreator
    {
        private readonly object _lock = new object();
        private readonly Type _type;
        private object _instance;

        public MvxLazySingletonCreator(Type type)
        {
            _type = type;
        }

        public object Instance
        {
            get
            {
                if (_instance != null)
                    return _instance;
                lock (_lock)
                    return _instance ??= Mvx.IoCProvider.IoCConstruct(_type);
            }
        }
    }

    /// <summary>Named by the platform's linker-include file only; it holds nothing.</summary>
    public class MvxPropertyInjector
    {
    }
}
