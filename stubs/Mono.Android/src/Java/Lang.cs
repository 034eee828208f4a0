// Stand-in for Java.Lang (Object, Class, String, ICharSequence, Runnable, exceptions),
// Java.Interop.ExportAttribute and the other Java namespaces the Android app names. A Java object
// here is a plain .NET object: the JNI handle constructors take the handle and ignore it.
using System;
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IJavaObject, IDisposable
    {
        public Object() { }

        public Object(IntPtr handle, JniHandleOwnership transfer) { Handle = handle; }

        public IntPtr Handle { get; }

        public bool IsDisposed { get; private set; }

        public Class Class => Class.FromType(GetType());

        public void Dispose()
        {
            if (IsDisposed)
                return;
            IsDisposed = true;
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing) { }

        /// <summary>
        /// This gives the .NET type name. On Android, Java.Lang.Object.ToString calls the Java
        /// object's toString().
        /// </summary>
        public override string ToString() => base.ToString();
    }

    public sealed class Class : Object
    {
        Class(Type type) { Type = type; }

        public Type Type { get; }

        public ClassLoader ClassLoader => new ClassLoader(Type.Assembly);

        /// <summary>
        /// This stub gives the .NET full type name. On Android, Class.Name gives the Java class
        /// name of the peer type, which is generally different.
        /// </summary>
        public string Name => Type.FullName;

        public static Class FromType(Type type) => new Class(type);
    }

    public class ClassLoader : Object
    {
        internal ClassLoader(System.Reflection.Assembly assembly) { Assembly = assembly; }

        internal System.Reflection.Assembly Assembly { get; }
    }

    public interface ICharSequence : IJavaObject
    {
        int Length();
        char CharAt(int index);
        string ToString();
    }

    public sealed class String : Object, ICharSequence
    {
        readonly string _value;

        public String(string value) { _value = value ?? string.Empty; }

        public int Length() => _value.Length;

        public char CharAt(int index) => _value[index];

        public override string ToString() => _value;

        public static implicit operator String(string value) => value == null ? null : new String(value);
    }

    public interface IRunnable : IJavaObject
    {
        void Run();
    }

    public class Runnable : Object, IRunnable
    {
        readonly Action _action;

        public Runnable(Action action) { _action = action; }

        public void Run() => _action?.Invoke();
    }

    public class Throwable : System.Exception
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
        public Throwable(string message, System.Exception inner) : base(message, inner) { }
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException(string message) : base(message) { }
    }

    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException(string message) : base(message) { }
    }

    public static class JavaSystem
    {
        public static long CurrentTimeMillis() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }
}

namespace Java.Lang.Reflect
{
    // The namespace is imported by the app; nothing from it is called.
    internal static class Namespace { }
}

namespace Java.Interop
{
    /// <summary>Exports a method to Java under a name; here only a marker.</summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor, AllowMultiple = false)]
    public sealed class ExportAttribute : Attribute
    {
        public ExportAttribute() { }
        public ExportAttribute(string name) { Name = name; }
        public string Name { get; }
    }
}

namespace Java.IO
{
    public class IOException : Java.Lang.Exception
    {
        public IOException() { }
        public IOException(string message) : base(message) { }
    }

    public class FileNotFoundException : IOException
    {
        public FileNotFoundException(string message) : base(message) { }
    }

    public class EOFException : IOException
    {
        public EOFException(string message) : base(message) { }
    }
}

namespace Java.Text
{
    internal static class Namespace { }
}

namespace Java.Util.Concurrent
{
    internal static class Namespace { }
}

namespace Org.Xml.Sax
{
    /// <summary>The SAX reader Html.FromHtml hands to tag handlers.</summary>
    public interface IXMLReader : Android.Runtime.IJavaObject { }
}
