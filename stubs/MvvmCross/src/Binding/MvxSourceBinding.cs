// Stand-in for MvvmCross.Binding.Bindings.Source (the view-model end of a binding), written from the project's callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Converters;

namespace MvvmCross.Binding.Bindings.Source
{
    /// <summary>
    /// Follows a property path ("A.B.C", "Items[0].Name", or "" for the source itself) from a
    /// source object, listening to INotifyPropertyChanged at every step, so a change anywhere
    /// along the path is reported. A missing step gives MvxBindingConstant.UnsetValue.
    /// </summary>
    public sealed class MvxPathSourceBinding : IDisposable
    {
        private readonly object _source;
        private readonly string[] _steps;
        /// <summary>
        /// These handlers are held strongly, where MvvmCross subscribes to source objects through
        /// weak references. Every notifying object on the path therefore keeps this binding
        /// reachable until Dispose removes the handlers.
        /// </summary>
        private readonly List<(INotifyPropertyChanged Owner, PropertyChangedEventHandler Handler)> _listeners =
            new List<(INotifyPropertyChanged, PropertyChangedEventHandler)>();
        private bool _disposed;

        public MvxPathSourceBinding(object source, string path)
        {
            _source = source;
            _steps = SplitPath(path);
            Listen();
        }

        public event EventHandler Changed;

        public string Path => string.Join(".", _steps);

        internal static string[] SplitPath(string path)
        {
            if (string.IsNullOrWhiteSpace(path) || path == ".")
                return Array.Empty<string>();
            var steps = new List<string>();
            foreach (var part in path.Split('.'))
            {
                var rest = part;
                var bracket = rest.IndexOf('[');
                if (bracket > 0)
                {
                    steps.Add(rest.Substring(0, bracket));
                    rest = rest.Substring(bracket);
                }
                while (rest.StartsWith("[", StringComparison.Ordinal))
                {
                    var close = rest.IndexOf(']');
                    steps.Add(rest.Substring(0, close + 1));
                    rest = rest.Substring(close + 1);
                }
                if (rest.Length > 0)
                    steps.Add(rest);
            }
            return steps.ToArray();
        }

        /// <summary>The value at the end of the path, or UnsetValue.</summary>
        public object GetValue()
        {
            var current = _source;
            foreach (var step in _steps)
            {
                if (current == null || !TryStep(current, step, out current))
                    return MvxBindingConstant.UnsetValue;
            }
            return current;
        }

        /// <summary>Sets the last property of the path (two-way bindings); returns false when the path is not complete.</summary>
        public bool SetValue(object value)
        {
            if (_steps.Length == 0)
                return false;

            var owner = _source;
            for (var i = 0; i < _steps.Length - 1; i++)
            {
                if (owner == null || !TryStep(owner, _steps[i], out owner))
                    return false;
            }
            if (owner == null)
                return false;

            var last = _steps[_steps.Length - 1];
            if (IsIndexer(last))
            {
                if (owner is IList list && int.TryParse(IndexOf(last), out var index))
                {
                    list[index] = value;
                    return true;
                }
                return false;
            }

            var property = FindProperty(owner.GetType(), last);
            if (property == null || !property.CanWrite)
                return false;
            property.SetValue(owner, MvxTargetValue.ConvertTo(value, property.PropertyType));
            return true;
        }

        /// <summary>The type of the value at the end of the path, where it can be told.</summary>
        public Type SourceType
        {
            get
            {
                var value = GetValue();
                return value == MvxBindingConstant.UnsetValue || value == null ? typeof(object) : value.GetType();
            }
        }

        private static bool IsIndexer(string step) => step.StartsWith("[", StringComparison.Ordinal);

        private static string IndexOf(string step) => step.Substring(1, step.Length - 2).Trim('"', '\'');

        private static PropertyInfo FindProperty(Type type, string name)
        {
            // "new" properties hide base ones: take the most derived.
            for (var t = type; t != null; t = t.BaseType)
            {
                var property = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (property != null && property.GetIndexParameters().Length == 0)
                    return property;
            }
            foreach (var iface in type.GetInterfaces())
            {
                var property = iface.GetProperty(name);
                if (property != null && property.GetIndexParameters().Length == 0)
                    return property;
            }
            return null;
        }

        private static bool TryStep(object owner, string step, out object value)
        {
            value = null;
            if (IsIndexer(step))
            {
                var key = IndexOf(step);
                if (owner is IList list && int.TryParse(key, NumberStyles.Integer, CultureInfo.InvariantCulture, out var index))
                {
                    if (index < 0 || index >= list.Count)
                        return false;
                    value = list[index];
                    return true;
                }
                if (owner is IDictionary dictionary)
                {
                    if (!dictionary.Contains(key))
                        return false;
                    value = dictionary[key];
                    return true;
                }
                var indexer = owner.GetType().GetProperty("Item", new[] { typeof(string) });
                if (indexer == null)
                    return false;
                value = indexer.GetValue(owner, new object[] { key });
                return true;
            }

            var property = FindProperty(owner.GetType(), step);
            if (property != null && property.CanRead)
            {
                try
                {
                    value = property.GetValue(owner);
                }
                catch (TargetInvocationException e)
                {
                    // A getter that throws leaves the binding unset, as a failed source read does.
                    Console.Error.WriteLine($"[Mvx] binding: reading {owner.GetType().Name}.{step} failed: {e.InnerException?.Message}");
                    return false;
                }
                return true;
            }

            var field = owner.GetType().GetField(step, BindingFlags.Public | BindingFlags.Instance);
            if (field != null)
            {
                value = field.GetValue(owner);
                return true;
            }
            return false;
        }

        private void Listen()
        {
            Unlisten();
            var current = _source;
            for (var i = 0; i < _steps.Length && current != null; i++)
            {
                var step = _steps[i];
                if (current is INotifyPropertyChanged notifying)
                {
                    var name = IsIndexer(step) ? "Item[]" : step;
                    PropertyChangedEventHandler handler = (sender, e) =>
                    {
                        if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == name)
                            OnChanged();
                    };
                    notifying.PropertyChanged += handler;
                    _listeners.Add((notifying, handler));
                }
                if (!TryStep(current, step, out current))
                    break;
            }
        }

        private void Unlisten()
        {
            foreach (var (owner, handler) in _listeners)
                owner.PropertyChanged -= handler;
            _listeners.Clear();
        }

        private void OnChanged()
        {
            if (_disposed)
                return;
            Listen();
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            _disposed = true;
            Unlisten();
            Changed = null;
        }
    }
}
