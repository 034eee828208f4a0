// Stand-in for Foundation.NSObject: the root of every bound object. Each instance gets a fresh
// handle that ObjCRuntime.Runtime maps back to it; values set by key are kept in a dictionary.
using System;
using System.Collections.Generic;
using System.Reflection;
using ObjCRuntime;

namespace Foundation
{
	public sealed class NSObjectFlag
	{
		public static readonly NSObjectFlag Empty = null;

		NSObjectFlag () { }
	}

	[Register ("NSObject", true)]
	public class NSObject : INativeObject, IDisposable, IEquatable<NSObject>, INSObjectProtocol
	{
		NativeHandle handle;
		Dictionary<string, NSObject> keyedValues;

		public NSObject ()
		{
			InitializeHandle (Runtime.NewHandle ());
		}

		protected NSObject (NSObjectFlag x)
		{
			// The subclass's own init assigns the handle; until then give it one of its own.
			InitializeHandle (Runtime.NewHandle ());
		}

		protected internal NSObject (NativeHandle handle)
		{
			InitializeHandle (handle == NativeHandle.Zero ? Runtime.NewHandle () : handle);
		}

		protected NSObject (NativeHandle handle, bool alloced) : this (handle)
		{
		}

		public virtual NativeHandle Handle {
			get => handle;
			set => handle = value;
		}

		// For a managed subclass of a bound class the super handle reaches the bound class's
		// implementation; here both are the same object.
		protected internal NativeHandle SuperHandle => handle;

		public bool IsDirectBinding { get; protected set; } = true;

		public virtual NativeHandle ClassHandle => Class.GetHandle (GetType ());

		public Class Class => new Class (GetType ());

		protected void InitializeHandle (NativeHandle handle)
		{
			InitializeHandle (handle, null);
		}

		protected void InitializeHandle (NativeHandle handle, string initSelector)
		{
			if (this.handle != NativeHandle.Zero && this.handle != handle)
				Runtime.Unregister (this.handle);
			if (handle == NativeHandle.Zero)
				handle = Runtime.NewHandle ();
			this.handle = handle;
			Runtime.Register (this);
		}

		internal static string GetRegisteredName (Type type)
		{
			var attr = type.GetCustomAttribute<RegisterAttribute> (false);
			return string.IsNullOrEmpty (attr?.Name) ? type.Name : attr.Name;
		}

		public virtual string Description => GetType ().Name;

		public virtual string DebugDescription => Description;

		public override string ToString () => Description;

		public virtual bool IsEqual (NSObject anObject) => Equals (anObject);

		public bool Equals (NSObject obj) => ReferenceEquals (this, obj) || (obj is not null && IsEqualTo (obj));

		// Value objects (strings, numbers, dates...) compare by value.
		protected virtual bool IsEqualTo (NSObject other) => false;

		public override bool Equals (object obj) => obj is NSObject o && Equals (o);

		public override int GetHashCode () => handle.GetHashCode ();

		public virtual NSObject Copy () => this;

		public virtual NSObject MutableCopy () => Copy ();

		/// <summary>
		/// Only managed methods carrying an Export attribute count in this stub. Objective-C
		/// respondsToSelector: also answers yes for every method the native class implements, such
		/// as description or isEqual:.
		/// </summary>
		public virtual bool RespondsToSelector (Selector sel)
		{
			if (sel is null)
				return false;
			foreach (var m in GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				var export = m.GetCustomAttribute<ExportAttribute> (true);
				if (export?.Selector == sel.Name)
					return true;
			}
			return false;
		}

		// Key-value coding: a property with the key's name, else a value kept by key.
		public virtual NSObject ValueForKey (NSString key)
		{
			var name = key?.ToString ();
			var prop = FindProperty (name);
			if (prop is not null && prop.CanRead)
				return NSObjectConvert.From (prop.GetValue (this));
			return keyedValues is not null && keyedValues.TryGetValue (name, out var value) ? value : null;
		}

		public virtual void SetValueForKey (NSObject value, NSString key)
		{
			var name = key?.ToString ();
			var prop = FindProperty (name);
			if (prop is not null && prop.CanWrite) {
				prop.SetValue (this, NSObjectConvert.To (value, prop.PropertyType));
				return;
			}
			keyedValues ??= new Dictionary<string, NSObject> ();
			keyedValues [name] = value;
		}

		PropertyInfo FindProperty (string key)
		{
			if (string.IsNullOrEmpty (key))
				return null;
			var pascal = char.ToUpperInvariant (key [0]) + key.Substring (1);
			return GetType ().GetProperty (pascal, BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase);
		}

		public virtual void AwakeFromNib ()
		{
		}

		public void InvokeOnMainThread (Action action) => MainLoop.Invoke (action);

		public void BeginInvokeOnMainThread (Action action) => MainLoop.Post (action);

		public void InvokeOnMainThread (Selector sel, NSObject obj) => MainLoop.Invoke (() => PerformSelector (sel, obj));

		/// <summary>
		/// The delayed call always goes to the main loop here. Foundation schedules
		/// performSelector:withObject:afterDelay: on the run loop of the calling thread.
		/// </summary>
		public void PerformSelector (Selector sel, NSObject obj, double delay)
		{
			MainLoop.PostDelayed (TimeSpan.FromSeconds (delay), () => PerformSelector (sel, obj));
		}

		/// <summary>
		/// An unmatched selector gives null here. In Objective-C, performSelector: with a selector
		/// the receiver does not implement raises an unrecognized-selector exception instead.
		/// </summary>
		public virtual NSObject PerformSelector (Selector sel, NSObject obj)
		{
			foreach (var m in GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				var export = m.GetCustomAttribute<ExportAttribute> (true);
				if (export?.Selector != sel?.Name)
					continue;
				var args = m.GetParameters ().Length == 0 ? null : new object [] { obj };
				return m.Invoke (this, args) as NSObject;
			}
			return null;
		}

		public virtual NSObject PerformSelector (Selector sel) => PerformSelector (sel, null);

		public static NSObject FromObject (object obj) => NSObjectConvert.From (obj);

		public void Dispose ()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
		}

		/// <summary>
		/// The base does nothing in this stub. In Xamarin.iOS, disposing an NSObject releases the
		/// native object behind its handle.
		/// </summary>
		protected virtual void Dispose (bool disposing)
		{
		}

		public static bool operator == (NSObject a, NSObject b) => a is null ? b is null : a.Equals (b);

		public static bool operator != (NSObject a, NSObject b) => !(a == b);
	}

	public interface INSObjectProtocol : INativeObject
	{
	}

	public interface INSCopying : INativeObject
	{
	}

	public interface INSMutableCopying : INativeObject
	{
	}

	public interface INSCoding : INativeObject
	{
	}

	public interface INSSecureCoding : INSCoding
	{
	}

	// Turns plain .NET values into Foundation objects and back, for key-value coding and
	// collections built from plain values.
	static class NSObjectConvert
	{
		public static NSObject From (object value)
		{
			switch (value) {
			case null: return null;
			case NSObject o: return o;
			case string s: return new NSString (s);
			case bool b: return NSNumber.FromBoolean (b);
			case int i: return NSNumber.FromInt32 (i);
			case long l: return NSNumber.FromInt64 (l);
			case float f: return NSNumber.FromFloat (f);
			case double d: return NSNumber.FromDouble (d);
			case decimal m: return new NSDecimalNumber (m);
			case DateTime dt: return (NSDate) dt;
			default: return new NSObjectBox (value);
			}
		}

		public static object To (NSObject value, Type type)
		{
			if (value is null || type.IsInstanceOfType (value))
				return value;
			if (value is NSObjectBox box)
				return box.Value;
			if (type == typeof (string))
				return value.ToString ();
			if (value is NSNumber n) {
				if (type == typeof (bool)) return n.BoolValue;
				return Convert.ChangeType (n.DoubleValue, type);
			}
			return value;
		}
	}

	// A .NET value kept where the code hands a Foundation object around.
	sealed class NSObjectBox : NSObject
	{
		public NSObjectBox (object value)
		{
			Value = value;
		}

		public object Value { get; }

		public override string Description => Value?.ToString ();
	}
}
