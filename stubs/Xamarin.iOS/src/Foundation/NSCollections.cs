// Stand-in for Foundation's collections: NSArray, NSMutableArray, NSSet, NSDictionary and
// NSMutableDictionary (plain and generic).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ObjCRuntime;

namespace Foundation
{
	/// <summary>
	/// Imitates Foundation's collections as managed lists of NSObject. Arrays and sets keep items
	/// in order, and dictionaries keep key/value pairs found by a linear scan with Equals. Plain
	/// dictionaries refuse changes made through the .NET collection interfaces, while the mutable
	/// subclass accepts them. The generic forms cast items on the way in and out.
	/// </summary>
	[Register ("NSArray", true)]
	public class NSArray : NSObject, IEnumerable<NSObject>, INSCopying
	{
		internal readonly List<NSObject> items;

		public NSArray ()
		{
			items = new List<NSObject> ();
		}

		internal NSArray (IEnumerable<NSObject> items)
		{
			this.items = new List<NSObject> (items);
		}

		public nuint Count => (nuint) items.Count;

		public static NSArray FromNSObjects (params NSObject [] items) => new NSArray (items);

		public static NSArray FromObjects (params object [] items) => new NSArray (items.Select (NSObjectConvert.From));

		public static NSArray FromStrings (params string [] items) => new NSArray (items.Select (s => (NSObject) new NSString (s)));

		public static NSArray From<T> (T [] items) where T : NSObject => new NSArray (items);

		public static T [] ArrayFromHandle<T> (NativeHandle handle) where T : class, INativeObject =>
			(Runtime.GetNSObject (handle) as NSArray)?.items.OfType<T> ().ToArray ();

		public NSObject this [nint index] => items [(int) index];

		public T GetItem<T> (nuint index) where T : class, INativeObject => items [(int) index] as T;

		public static T [] FromArray<T> (NSArray weakArray) where T : NSObject => weakArray?.items.OfType<T> ().ToArray ();

		public IEnumerator<NSObject> GetEnumerator () => items.GetEnumerator ();

		IEnumerator IEnumerable.GetEnumerator () => items.GetEnumerator ();

		/// <summary>
		/// Prints all items on one line, whereas Foundation puts each item on its own indented
		/// line.
		/// </summary>
		public override string Description => "(" + string.Join (", ", items) + ")";
	}

	[Register ("NSArray", true)]
	public sealed class NSArray<TKey> : NSArray, IEnumerable<TKey> where TKey : class, INativeObject
	{
		public NSArray () { }

		NSArray (IEnumerable<NSObject> items) : base (items) { }

		public static NSArray<TKey> FromNSObjects (params TKey [] items) => new NSArray<TKey> (items.Cast<NSObject> ());

		public new TKey this [nint index] => (TKey) (object) items [(int) index];

		public new IEnumerator<TKey> GetEnumerator () => items.Cast<TKey> ().GetEnumerator ();
	}

	[Register ("NSMutableArray", true)]
	public class NSMutableArray : NSArray
	{
		public NSMutableArray () { }

		public void Add (NSObject obj) => items.Add (obj);

		public void RemoveObject (nint index) => items.RemoveAt ((int) index);

		public void RemoveAllObjects () => items.Clear ();
	}

	[Register ("NSSet", true)]
	public class NSSet : NSObject, IEnumerable<NSObject>, INSCopying
	{
		internal readonly List<NSObject> items = new List<NSObject> ();

		public NSSet () { }

		public NSSet (params NSObject [] objs)
		{
			foreach (var o in objs)
				if (!items.Contains (o))
					items.Add (o);
		}

		public nuint Count => (nuint) items.Count;

		public NSObject AnyObject => items.FirstOrDefault ();

		public bool Contains (NSObject obj) => items.Contains (obj);

		public T [] ToArray<T> () where T : class, INativeObject => items.OfType<T> ().ToArray ();

		public IEnumerator<NSObject> GetEnumerator () => items.GetEnumerator ();

		IEnumerator IEnumerable.GetEnumerator () => items.GetEnumerator ();
	}

	[Register ("NSDictionary", true)]
	public class NSDictionary : NSObject, IDictionary<NSObject, NSObject>, INSCopying
	{
		// Insertion order is kept, as a description or JSON dump of a small dictionary reads best
		// in the order the code wrote it.
		internal readonly List<KeyValuePair<NSObject, NSObject>> entries = new List<KeyValuePair<NSObject, NSObject>> ();

		public NSDictionary () { }

		public NSDictionary (NSObject key, NSObject value)
		{
			SetEntry (key, value);
		}

		public NSDictionary (object key, object value) : this (NSObjectConvert.From (key), NSObjectConvert.From (value))
		{
		}

		public NSDictionary (NSDictionary other)
		{
			if (other is not null)
				entries.AddRange (other.entries);
		}

		public static NSDictionary FromObjectsAndKeys (NSObject [] objects, NSObject [] keys) => Fill (new NSDictionary (), objects, keys);

		public static NSDictionary FromObjectsAndKeys (object [] objects, object [] keys) =>
			Fill (new NSDictionary (), objects.Select (NSObjectConvert.From).ToArray (), keys.Select (NSObjectConvert.From).ToArray ());

		public static NSDictionary FromObjectAndKey (NSObject obj, NSObject key) => new NSDictionary (key, obj);

		internal static T Fill<T> (T dict, NSObject [] objects, NSObject [] keys) where T : NSDictionary
		{
			if (objects.Length != keys.Length)
				throw new ArgumentException ("The arrays of objects and keys differ in length");
			for (int i = 0; i < keys.Length; i++)
				dict.SetEntry (keys [i], objects [i]);
			return dict;
		}

		internal void SetEntry (NSObject key, NSObject value)
		{
			if (key is null)
				throw new ArgumentNullException (nameof (key));
			int i = entries.FindIndex (e => e.Key.Equals (key));
			var pair = new KeyValuePair<NSObject, NSObject> (key, value);
			if (i >= 0)
				entries [i] = pair;
			else
				entries.Add (pair);
		}

		internal bool RemoveEntry (NSObject key) => entries.RemoveAll (e => e.Key.Equals (key)) > 0;

		public nuint Count => (nuint) entries.Count;

		public NSObject [] Keys => entries.Select (e => e.Key).ToArray ();

		public NSObject [] Values => entries.Select (e => e.Value).ToArray ();

		public virtual NSObject this [NSObject key] {
			get => ObjectForKey (key);
			set => throw new NotSupportedException ("An NSDictionary cannot be changed");
		}

		public virtual NSObject this [string key] {
			get => ObjectForKey (new NSString (key));
			set => throw new NotSupportedException ("An NSDictionary cannot be changed");
		}

		public virtual NSObject this [NSString key] {
			get => ObjectForKey (key);
			set => throw new NotSupportedException ("An NSDictionary cannot be changed");
		}

		public NSObject ObjectForKey (NSObject key)
		{
			if (key is null)
				return null;
			foreach (var e in entries)
				if (e.Key.Equals (key))
					return e.Value;
			return null;
		}

		public NSObject ValueForKey (string key) => ObjectForKey (new NSString (key));

		public override NSObject ValueForKey (NSString key) => ObjectForKey (key);

		public bool ContainsKey (NSObject key) => entries.Any (e => e.Key.Equals (key));

		public bool TryGetValue (NSObject key, out NSObject value)
		{
			foreach (var e in entries)
				if (e.Key.Equals (key)) {
					value = e.Value;
					return true;
				}
			value = null;
			return false;
		}

		public static NSDictionary FromDictionary (NSDictionary source) => new NSDictionary (source);

		/// <summary>
		/// Prints on one line, whereas Foundation writes each pair as "key = value;" on its own
		/// indented line.
		/// </summary>
		public override string Description => "{" + string.Join ("; ", entries.Select (e => e.Key + " = " + e.Value)) + "}";

		ICollection<NSObject> IDictionary<NSObject, NSObject>.Keys => Keys;
		ICollection<NSObject> IDictionary<NSObject, NSObject>.Values => Values;
		int ICollection<KeyValuePair<NSObject, NSObject>>.Count => entries.Count;
		bool ICollection<KeyValuePair<NSObject, NSObject>>.IsReadOnly => !(this is NSMutableDictionary);

		void IDictionary<NSObject, NSObject>.Add (NSObject key, NSObject value) => Mutate (() => SetEntry (key, value));
		bool IDictionary<NSObject, NSObject>.Remove (NSObject key) { bool r = false; Mutate (() => r = RemoveEntry (key)); return r; }
		void ICollection<KeyValuePair<NSObject, NSObject>>.Add (KeyValuePair<NSObject, NSObject> item) => Mutate (() => SetEntry (item.Key, item.Value));
		void ICollection<KeyValuePair<NSObject, NSObject>>.Clear () => Mutate (entries.Clear);
		bool ICollection<KeyValuePair<NSObject, NSObject>>.Contains (KeyValuePair<NSObject, NSObject> item) => entries.Contains (item);
		void ICollection<KeyValuePair<NSObject, NSObject>>.CopyTo (KeyValuePair<NSObject, NSObject> [] array, int arrayIndex) => entries.CopyTo (array, arrayIndex);
		bool ICollection<KeyValuePair<NSObject, NSObject>>.Remove (KeyValuePair<NSObject, NSObject> item) { bool r = false; Mutate (() => r = entries.Remove (item)); return r; }

		void Mutate (Action change)
		{
			if (!(this is NSMutableDictionary))
				throw new NotSupportedException ("An NSDictionary cannot be changed");
			change ();
		}

		public IEnumerator<KeyValuePair<NSObject, NSObject>> GetEnumerator () => entries.GetEnumerator ();

		IEnumerator IEnumerable.GetEnumerator () => entries.GetEnumerator ();
	}

	[Register ("NSMutableDictionary", true)]
	public class NSMutableDictionary : NSDictionary
	{
		public NSMutableDictionary () { }

		public NSMutableDictionary (NSDictionary other) : base (other) { }

		public static new NSMutableDictionary FromObjectsAndKeys (NSObject [] objects, NSObject [] keys) => Fill (new NSMutableDictionary (), objects, keys);

		public static new NSMutableDictionary FromObjectsAndKeys (object [] objects, object [] keys) =>
			Fill (new NSMutableDictionary (), objects.Select (NSObjectConvert.From).ToArray (), keys.Select (NSObjectConvert.From).ToArray ());

		public static NSMutableDictionary FromDictionary (NSDictionary source) => new NSMutableDictionary (source);

		public override NSObject this [NSObject key] {
			get => ObjectForKey (key);
			set => SetEntry (key, value);
		}

		public override NSObject this [string key] {
			get => ObjectForKey (new NSString (key));
			set => SetEntry (new NSString (key), value);
		}

		public override NSObject this [NSString key] {
			get => ObjectForKey (key);
			set => SetEntry (key, value);
		}

		public void Add (NSObject key, NSObject value) => SetEntry (key, value);

		public void SetValueForKey (NSObject value, string key) => SetEntry (new NSString (key), value);

		public override void SetValueForKey (NSObject value, NSString key) => SetEntry (key, value);

		public void LowlevelSetObject (NSObject obj, IntPtr key) => SetEntry (Runtime.GetNSObject (key), obj);

		public bool Remove (NSObject key) => RemoveEntry (key);

		public void RemoveObjectForKey (NSObject key) => RemoveEntry (key);

		public void Clear () => entries.Clear ();
	}

	[Register ("NSDictionary", true)]
	public sealed class NSDictionary<TKey, TValue> : NSDictionary
		where TKey : class, INativeObject
		where TValue : class, INativeObject
	{
		public NSDictionary () { }

		public NSDictionary (TKey key, TValue value)
		{
			SetEntry ((NSObject) (object) key, (NSObject) (object) value);
		}

		public static NSDictionary<TKey, TValue> FromObjectsAndKeys (TValue [] objects, TKey [] keys) =>
			Fill (new NSDictionary<TKey, TValue> (), objects.Cast<NSObject> ().ToArray (), keys.Cast<NSObject> ().ToArray ());

		public TValue this [TKey key] => ObjectForKey ((NSObject) (object) key) as TValue;

		public new TKey [] Keys => entries.Select (e => (TKey) (object) e.Key).ToArray ();

		public new TValue [] Values => entries.Select (e => e.Value as TValue).ToArray ();
	}

	[Register ("NSMutableDictionary", true)]
	public sealed class NSMutableDictionary<TKey, TValue> : NSMutableDictionary
		where TKey : class, INativeObject
		where TValue : class, INativeObject
	{
		public NSMutableDictionary () { }

		public static NSMutableDictionary<TKey, TValue> FromObjectsAndKeys (TValue [] objects, TKey [] keys) =>
			Fill (new NSMutableDictionary<TKey, TValue> (), objects.Cast<NSObject> ().ToArray (), keys.Cast<NSObject> ().ToArray ());

		public TValue this [TKey key] {
			get => ObjectForKey ((NSObject) (object) key) as TValue;
			set => SetEntry ((NSObject) (object) key, (NSObject) (object) value);
		}

		public void Add (TKey key, TValue value) => SetEntry ((NSObject) (object) key, (NSObject) (object) value);

		public new TKey [] Keys => entries.Select (e => (TKey) (object) e.Key).ToArray ();

		public new TValue [] Values => entries.Select (e => e.Value as TValue).ToArray ();
	}
}
