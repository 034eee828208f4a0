// Stand-in for MvvmCross.Binding.Bindings.Target.Construction (target binding factories), written from the project's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MvvmCross.Binding.Bindings.Target.Construction
{
    public interface IMvxTargetBindingFactory
    {
        IMvxTargetBinding CreateBinding(object target, string targetName);
    }

    /// <summary>A factory for one named binding of one view type (and the types derived from it).</summary>
    public interface IMvxPluginTargetBindingFactory : IMvxTargetBindingFactory
    {
        Type TargetType { get; }
        string TargetName { get; }
    }

    public interface IMvxTargetBindingFactoryRegistry : IMvxTargetBindingFactory
    {
        void RegisterFactory(IMvxPluginTargetBindingFactory factory);

        /// <summary>Registers a binding named customName for TView (and types derived from it).</summary>
        void RegisterCustomBindingFactory<TView>(string customName, Func<TView, IMvxTargetBinding> creator) where TView : class
            => RegisterFactory(new MvxCustomBindingFactory<TView>(customName, creator));
    }

    public class MvxCustomBindingFactory<TTarget> : IMvxPluginTargetBindingFactory where TTarget : class
    {
        private readonly Func<TTarget, IMvxTargetBinding> _targetBindingCreator;

        public MvxCustomBindingFactory(string targetFakePropertyName, Func<TTarget, IMvxTargetBinding> targetBindingCreator)
        {
            TargetName = targetFakePropertyName;
            _targetBindingCreator = targetBindingCreator;
        }

        public Type TargetType => typeof(TTarget);
        public string TargetName { get; }

        public IMvxTargetBinding CreateBinding(object target, string targetName)
            => target is TTarget typed ? _targetBindingCreator(typed) : null;
    }

    /// <summary>
    /// Finds the target binding for a view and a name: the latest factory registered for that
    /// name and a type the view is; else an event of that name (bound to a command); else a
    /// property of that name, by reflection. A dotted name ("Layer.Hidden") binds the last
    /// property of the path.
    /// </summary>
    public class MvxTargetBindingFactoryRegistry : IMvxTargetBindingFactoryRegistry
    {
        private readonly List<IMvxPluginTargetBindingFactory> _factories = new List<IMvxPluginTargetBindingFactory>();

        public void RegisterFactory(IMvxPluginTargetBindingFactory factory)
        {
            lock (_factories)
                _factories.Add(factory);
        }

        public IMvxTargetBinding CreateBinding(object target, string targetName)
        {
            if (target == null || string.IsNullOrEmpty(targetName))
                return null;

            List<IMvxPluginTargetBindingFactory> candidates;
            lock (_factories)
                candidates = _factories.Where(f => f.TargetName == targetName && f.TargetType.IsInstanceOfType(target)).ToList();

            // The factory for the most derived type wins; among equals, the latest registered.
            foreach (var factory in candidates.AsEnumerable().Reverse().OrderByDescending(f => Depth(f.TargetType)))
            {
                var binding = factory.CreateBinding(target, targetName);
                if (binding != null)
                    return binding;
            }

            var parts = targetName.Split('.');
            var owner = target;
            for (var i = 0; i < parts.Length - 1 && owner != null; i++)
                owner = FindProperty(owner.GetType(), parts[i])?.GetValue(owner);
            if (owner == null)
                return null;

            var name = parts[parts.Length - 1];
            var eventInfo = owner.GetType().GetEvent(name, BindingFlags.Public | BindingFlags.Instance);
            if (eventInfo != null)
                return new MvxEventNameTargetBinding(owner, eventInfo);

            // Views bind their non-public properties too, also those a base class declares privately.
            var property = FindProperty(owner.GetType(), name);
            if (property != null)
                return new MvxPropertyInfoTargetBinding(owner, property);

            return null;
        }

        /// <summary>The most derived property of that name (public or not), walking up the base classes.</summary>
        private static PropertyInfo FindProperty(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var property = t.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                                .FirstOrDefault(p => p.Name == name && p.GetIndexParameters().Length == 0);
                if (property != null)
                    return property;
            }
            return null;
        }

        private static int Depth(Type type)
        {
            var depth = 0;
            for (var t = type; t != null; t = t.BaseType)
                depth++;
            return depth;
        }
    }
}
