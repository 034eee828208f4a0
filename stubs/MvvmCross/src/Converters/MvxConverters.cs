// Stand-in for MvvmCross.Converters (value converters and their registry), written from the project's callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using MvvmCross.IoC;

namespace MvvmCross.Converters
{
    /// <summary>Special values a converter can give a binding.</summary>
    public static class MvxBindingConstant
    {
        /// <summary>No value: the binding uses its fallback, else the target type's default.</summary>
        public static readonly object UnsetValue = new object();

        /// <summary>Leave the other side as it is.</summary>
        public static readonly object DoNothing = new object();
    }

    public interface IMvxValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public abstract class MvxValueConverter : IMvxValueConverter
    {
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => MvxBindingConstant.UnsetValue;

        /// <summary>
        /// This stub's ConvertBack gives UnsetValue, unlike MvvmCross, whose base ConvertBack
        /// throws NotImplementedException.
        /// </summary>
        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => MvxBindingConstant.UnsetValue;
    }

    /// <summary>A typed converter: a value that is not a TFrom (or TTo going back) gives UnsetValue.</summary>
    public abstract class MvxValueConverter<TFrom, TTo> : IMvxValueConverter
    {
        /// <summary>
        /// This stub checks the value's type instead of casting it, so an exception thrown by the
        /// typed Convert override reaches the caller. MvvmCross casts inside a try and turns any
        /// exception, from the cast or from the override, into UnsetValue. ConvertBack below
        /// differs from MvvmCross in the same way.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is TFrom from)
                return Convert(from, targetType, parameter, culture);
            if (value == null && !typeof(TFrom).IsValueType)
                return Convert(default(TFrom), targetType, parameter, culture);
            if (value == null && Nullable.GetUnderlyingType(typeof(TFrom)) != null)
                return Convert(default(TFrom), targetType, parameter, culture);
            return MvxBindingConstant.UnsetValue;
        }

        protected virtual TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotImplementedException($"{GetType().Name} does not convert");

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is TTo to)
                return ConvertBack(to, targetType, parameter, culture);
            if (value == null && !typeof(TTo).IsValueType)
                return ConvertBack(default(TTo), targetType, parameter, culture);
            return MvxBindingConstant.UnsetValue;
        }

        protected virtual TFrom ConvertBack(TTo value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotImplementedException($"{GetType().Name} does not convert back");
    }

    public abstract class MvxValueConverter<TFrom> : MvxValueConverter<TFrom, object>
    {
    }

    public interface IMvxValueConverterLookup
    {
        IMvxValueConverter Find(string converterName);
    }

    public interface IMvxValueConverterRegistry
    {
        void AddOrOverwrite(string name, IMvxValueConverter converter);
    }

    /// <summary>Converters by name, as bindings name them in WithConversion("Name").</summary>
    public class MvxValueConverterRegistry : IMvxValueConverterLookup, IMvxValueConverterRegistry
    {
        private readonly Dictionary<string, IMvxValueConverter> _converters = new Dictionary<string, IMvxValueConverter>();

        public IMvxValueConverter Find(string converterName)
        {
            if (string.IsNullOrEmpty(converterName))
                return null;
            lock (_converters)
                return _converters.TryGetValue(converterName, out var converter) ? converter : null;
        }

        public void AddOrOverwrite(string name, IMvxValueConverter converter)
        {
            lock (_converters)
                _converters[name] = converter;
        }

        /// <summary>
        /// Adds every converter class of the assemblies that can be made without arguments, under
        /// its class name and under that name without the "ValueConverter" or "Converter" ending.
        /// </summary>
        public void Fill(IEnumerable<Assembly> assemblies)
        {
            foreach (var type in assemblies.Distinct().SelectMany(a => a.CreatableTypes()))
            {
                if (!typeof(IMvxValueConverter).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null)
                    continue;

                IMvxValueConverter converter;
                try
                {
                    converter = (IMvxValueConverter)Activator.CreateInstance(type);
                }
                catch (Exception)
                {
                    continue;
                }

                AddOrOverwrite(type.Name, converter);
                foreach (var ending in new[] { "ValueConverter", "Converter" })
                {
                    if (type.Name.Length > ending.Length && type.Name.EndsWith(ending, StringComparison.Ordinal))
                    {
                        AddOrOverwrite(type.Name.Substring(0, type.Name.Length - ending.Length), converter);
                        break;
                    }
                }
            }
        }
    }
}
