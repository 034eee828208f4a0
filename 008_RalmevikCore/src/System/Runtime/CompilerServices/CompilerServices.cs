// ReSharper disable CheckNamespace
// ReSharper disable UnusedType.Global
// ReSharper disable UnusedMember.Global

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// The compiler finds this attribute by its full name when it records nullable reference
    /// annotations, so the namespace and type name must stay exactly as written.
    /// </summary>
    [AttributeUsage(
        AttributeTargets.Class | AttributeTargets.Event | AttributeTargets.Field | AttributeTargets.GenericParameter | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.ReturnValue, AllowMultiple = false, Inherited = false)]
    internal sealed class NullableAttribute : Attribute
    {
        /// <summary>
        /// Holds one flag per type position; the one-byte constructor wraps a single flag.
        /// </summary>
        public readonly byte[] NullableFlags;

        public NullableAttribute(byte a)
        {
            NullableFlags = new[] { a };
        }

        /// <summary>
        /// Keeps the caller's array itself, not a copy.
        /// </summary>
        public NullableAttribute(byte[] a)
        {
            NullableFlags = a;
        }
    }
}

// ReSharper disable once CheckNamespace
namespace Microsoft.CodeAnalysis
{
    using System;

    internal sealed class EmbeddedAttribute : Attribute
    {
        // ReSharper disable once EmptyConstructor
        public EmbeddedAttribute()
        {
        }
    }
}
