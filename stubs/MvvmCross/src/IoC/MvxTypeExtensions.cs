// Stand-in for MvvmCross.IoC (type-scanning registration helpers), written from the project's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace MvvmCross.IoC
{
    /// <summary>An implementation type with the service types it is to be registered under.</summary>
    public class ServiceTypeAndImplementationTypePair
    {
        public ServiceTypeAndImplementationTypePair(List<Type> serviceTypes, Type implementationType)
        {
            ServiceTypes = serviceTypes;
            ImplementationType = implementationType;
        }

        public List<Type> ServiceTypes { get; }
        public Type ImplementationType { get; }
    }

    public static class MvxTypeExtensions
    {
        /// <summary>The concrete, non-generic classes of the assembly that have a public constructor.</summary>
        public static IEnumerable<Type> CreatableTypes(this Assembly assembly)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types.Where(t => t != null).ToArray();
            }

            return types.Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters)
                        .Where(t => t.GetConstructors(BindingFlags.Public | BindingFlags.Instance).Any());
        }

        public static IEnumerable<Type> EndingWith(this IEnumerable<Type> types, string endingWith)
            => types.Where(t => t.Name.EndsWith(endingWith, StringComparison.Ordinal));

        public static IEnumerable<Type> Inherits<TBase>(this IEnumerable<Type> types)
            => types.Inherits(typeof(TBase));

        public static IEnumerable<Type> Inherits(this IEnumerable<Type> types, Type baseType)
            => types.Where(t => baseType.IsAssignableFrom(t));

        public static IEnumerable<ServiceTypeAndImplementationTypePair> AsTypes(this IEnumerable<Type> types)
            => types.Select(t => new ServiceTypeAndImplementationTypePair(new List<Type> { t }, t));

        public static IEnumerable<ServiceTypeAndImplementationTypePair> AsInterfaces(this IEnumerable<Type> types)
            => types.Select(t => new ServiceTypeAndImplementationTypePair(t.GetInterfaces().ToList(), t));

        /// <summary>Registers each implementation as one lazily made instance shared by all its service types.</summary>
        public static void RegisterAsLazySingleton(this IEnumerable<ServiceTypeAndImplementationTypePair> pairs)
        {
            foreach (var pair in pairs.ToList())
            {
                if (pair.ServiceTypes.Count == 0)
                    continue;
                var creator = new MvxLazySingletonCreator(pair.ImplementationType);
                foreach (var serviceType in pair.ServiceTypes)
                    Mvx.IoCProvider.RegisterSingleton(serviceType, () => creator.Instance);
            }
        }
    }
}
