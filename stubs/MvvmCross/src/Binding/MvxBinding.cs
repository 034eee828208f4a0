// Stand-in for MvvmCross.Binding (modes, log, attributes, enumerable helpers, binding names), written from the project's callers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace MvvmCross.Binding
{
    public enum MvxBindingMode
    {
        Default,
        TwoWay,
        OneWay,
        OneTime,
        OneWayToSource
    }

    /// <summary>Binding diagnostics, written to standard error.</summary>
    public static class MvxBindingLog
    {
        /// <summary>
        /// In this stub, Warning and Error only write a line to standard error, unlike MvvmCross,
        /// which sends binding diagnostics to its configured logger.
        /// </summary>
        public static void Warning(string message, params object[] args)
            => Console.Error.WriteLine("[MvxBind] warning: " + (args?.Length > 0 ? string.Format(message, args) : message));

        public static void Error(string message, params object[] args)
            => Console.Error.WriteLine("[MvxBind] error: " + (args?.Length > 0 ? string.Format(message, args) : message));
    }
}

namespace MvvmCross.Binding.Attributes
{
    /// <summary>Marks a view property that the view sets to null once its bindings are made.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class MvxSetToNullAfterBindingAttribute : Attribute
    {
    }
}

namespace MvvmCross.Binding.Extensions
{
    public static class MvxEnumerableExtensions
    {
        public static int Count(this IEnumerable enumerable)
        {
            if (enumerable == null)
                return 0;
            if (enumerable is ICollection collection)
                return collection.Count;
            var count = 0;
            var enumerator = enumerable.GetEnumerator();
            while (enumerator.MoveNext())
                count++;
            return count;
        }

        public static object ElementAt(this IEnumerable enumerable, int position)
        {
            if (enumerable is IList list)
                return list[position];
            var enumerator = enumerable.GetEnumerator();
            for (var i = 0; i <= position; i++)
            {
                if (!enumerator.MoveNext())
                    throw new ArgumentOutOfRangeException(nameof(position));
            }
            return enumerator.Current;
        }
    }
}

namespace MvvmCross.Binding.Binders
{
    public interface IMvxBindingNameLookup
    {
        string DefaultFor(Type type);
    }

    public interface IMvxBindingNameRegistry
    {
        void AddOrOverwrite(Type type, string name);
    }

    /// <summary>The target property a Bind(view) without For(...) binds, by view type (nearest base type wins).</summary>
    public class MvxBindingNameRegistry : IMvxBindingNameLookup, IMvxBindingNameRegistry
    {
        private readonly Dictionary<Type, string> _names = new Dictionary<Type, string>();

        public void AddOrOverwrite(Type type, string name)
        {
            lock (_names)
                _names[type] = name;
        }

        public string DefaultFor(Type type)
        {
            lock (_names)
            {
                for (var t = type; t != null; t = t.BaseType)
                {
                    if (_names.TryGetValue(t, out var name))
                        return name;
                }
                foreach (var iface in type.GetInterfaces())
                {
                    if (_names.TryGetValue(iface, out var name))
                        return name;
                }
            }
            return null;
        }
    }
}
