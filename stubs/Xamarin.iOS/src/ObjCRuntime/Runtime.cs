// Stand-in for the Objective-C runtime's managed side (ObjCRuntime.Runtime, Class, Selector,
// Dlfcn, BlockLiteral, TrampolineBlockBase, BaseWrapper, NativeAttribute): handles are plain
// numbers handed out by this process and mapped back to their managed objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Foundation;

namespace ObjCRuntime
{
	public static partial class Runtime
	{
		static readonly object gate = new object ();
		static readonly Dictionary<IntPtr, WeakReference<NSObject>> objects = new Dictionary<IntPtr, WeakReference<NSObject>> ();
		static long lastHandle = 0x1000;

		internal static NativeHandle NewHandle ()
		{
			lock (gate)
				return new NativeHandle (new IntPtr (lastHandle += 16));
		}

		static int registrations;

		internal static void Register (NSObject obj)
		{
			lock (gate) {
				objects [obj.Handle] = new WeakReference<NSObject> (obj);
				// Now and then the entries of collected objects are dropped.
				if (++registrations % 20000 == 0)
					foreach (var key in objects.Where (kv => !kv.Value.TryGetTarget (out _)).Select (kv => kv.Key).ToList ())
						objects.Remove (key);
			}
		}

		internal static void Unregister (NativeHandle handle)
		{
			lock (gate)
				objects.Remove (handle);
		}

		/// <summary>
		/// A handle that was never registered, or whose object was collected, gives null in this
		/// stub; Xamarin.iOS instead creates a managed object for the native one.
		/// </summary>
		public static NSObject GetNSObject (NativeHandle ptr)
		{
			if (ptr == NativeHandle.Zero)
				return null;
			lock (gate)
				return objects.TryGetValue (ptr, out var weak) && weak.TryGetTarget (out var obj) ? obj : null;
		}

		public static NSObject GetNSObject (IntPtr ptr) => GetNSObject (new NativeHandle (ptr));

		public static T GetNSObject<T> (NativeHandle ptr) where T : NSObject => GetNSObject (ptr) as T;

		public static T GetINativeObject<T> (NativeHandle ptr, bool owns) where T : class, INativeObject => GetNSObject (ptr) as T;
	}

	public class Class : INativeObject
	{
		static readonly Dictionary<string, NativeHandle> handles = new Dictionary<string, NativeHandle> ();

		public Class (string name)
		{
			Name = name;
			Handle = GetHandle (name);
		}

		public Class (Type type) : this (NSObject.GetRegisteredName (type))
		{
		}

		public string Name { get; }
		public NativeHandle Handle { get; }

		/// <summary>
		/// Every name gets a handle here, made the first time it is asked for; the Objective-C
		/// runtime gives zero for a class it does not know.
		/// </summary>
		public static NativeHandle GetHandle (string name)
		{
			lock (handles) {
				if (!handles.TryGetValue (name, out var handle))
					handles [name] = handle = Runtime.NewHandle ();
				return handle;
			}
		}

		public static NativeHandle GetHandle (Type type) => GetHandle (NSObject.GetRegisteredName (type));

		// The class name a class handle stands for.
		internal static string NameOf (IntPtr handle)
		{
			lock (handles)
				return handles.FirstOrDefault (kv => kv.Value.Handle == handle).Key;
		}
	}

	public class Selector : INativeObject
	{
		static readonly Dictionary<string, NativeHandle> handles = new Dictionary<string, NativeHandle> ();
		static readonly Dictionary<IntPtr, string> names = new Dictionary<IntPtr, string> ();

		public Selector (string name)
		{
			Name = name;
			Handle = GetHandle (name);
		}

		public string Name { get; }
		public NativeHandle Handle { get; }

		public static NativeHandle GetHandle (string name)
		{
			lock (handles) {
				if (!handles.TryGetValue (name, out var handle)) {
					handles [name] = handle = Runtime.NewHandle ();
					names [handle] = name;
				}
				return handle;
			}
		}

		public static Selector FromHandle (NativeHandle handle)
		{
			lock (handles)
				return names.TryGetValue (handle, out var name) ? new Selector (name) : null;
		}

		public override string ToString () => Name;
	}

	public static class Dlfcn
	{
		// The symbols a library exports, keyed by library handle; a binding's stand-in native
		// library fills its constants in with AddStringConstant.
		static readonly Dictionary<(IntPtr, string), NSString> strings = new Dictionary<(IntPtr, string), NSString> ();
		static readonly Dictionary<string, IntPtr> libraries = new Dictionary<string, IntPtr> ();

		/// <summary>
		/// Every path gets a handle here, and a null path shares the empty path's handle; the
		/// system dlopen gives null when it cannot load the library.
		/// </summary>
		public static IntPtr dlopen (string path, int mode)
		{
			lock (libraries) {
				var key = path ?? "";
				if (!libraries.TryGetValue (key, out var handle))
					libraries [key] = handle = Runtime.NewHandle ();
				return handle;
			}
		}

		public static void AddStringConstant (IntPtr handle, string symbol, string value)
		{
			lock (strings)
				strings [(handle, symbol)] = new NSString (value);
		}

		public static NSString GetStringConstant (IntPtr handle, string symbol)
		{
			lock (strings)
				return strings.TryGetValue ((handle, symbol), out var value) ? value : null;
		}
	}

	// A block: the function to call (the trampoline) and the managed delegate it wraps.
	[StructLayout (LayoutKind.Sequential)]
	public struct BlockLiteral : IDisposable
	{
		IntPtr isa;
		int flags;
		int reserved;
		IntPtr invoke;
		IntPtr block_descriptor;
		IntPtr local_handle;
		IntPtr global_handle;

		/// <summary>
		/// trampolineType and trampolineMethod are ignored, and isa and the block descriptor stay
		/// zero, where Xamarin.iOS fills them in for a native block.
		/// </summary>
		public unsafe BlockLiteral (void* trampoline, object context, Type trampolineType, string trampolineMethod)
		{
			isa = IntPtr.Zero;
			flags = 0;
			reserved = 0;
			invoke = (IntPtr) trampoline;
			block_descriptor = IntPtr.Zero;
			local_handle = GCHandle.ToIntPtr (GCHandle.Alloc (context));
			global_handle = IntPtr.Zero;
		}

		// The trampoline a native caller invokes with the block's address.
		public IntPtr Invoke => invoke;

		// The managed delegate the block wraps.
		public object Target {
			get {
				var handle = global_handle != IntPtr.Zero ? global_handle : local_handle;
				return handle == IntPtr.Zero ? null : GCHandle.FromIntPtr (handle).Target;
			}
		}

		public void SetupBlock (Delegate trampoline, Delegate target)
		{
			invoke = trampoline is null ? IntPtr.Zero : Marshal.GetFunctionPointerForDelegate (trampoline);
			local_handle = GCHandle.ToIntPtr (GCHandle.Alloc (target));
		}

		public void CleanupBlock ()
		{
			if (local_handle != IntPtr.Zero)
				GCHandle.FromIntPtr (local_handle).Free ();
			local_handle = IntPtr.Zero;
		}

		public void Dispose () => CleanupBlock ();
	}

	public abstract class TrampolineBlockBase
	{
		protected TrampolineBlockBase () { }

		protected unsafe TrampolineBlockBase (BlockLiteral* block)
		{
			BlockPointer = (IntPtr) block;
		}

		protected IntPtr BlockPointer { get; }
	}

	// A managed view of a native object that implements a protocol without a managed class.
	public abstract class BaseWrapper : INativeObject, IDisposable
	{
		/// <summary>
		/// owns is ignored, and the native object is never retained or released, unlike
		/// Xamarin.iOS's wrapper.
		/// </summary>
		protected BaseWrapper (NativeHandle handle, bool owns)
		{
			Handle = handle;
		}

		public NativeHandle Handle { get; protected set; }

		public void Dispose ()
		{
			Handle = NativeHandle.Zero;
		}
	}

	[AttributeUsage (AttributeTargets.Enum)]
	public sealed class NativeAttribute : Attribute
	{
		public NativeAttribute () { }

		public NativeAttribute (string convertToManaged)
		{
		}
	}

	public static class NativeObjectExtensions
	{
		public static NativeHandle GetHandle (this INativeObject self) => self is null ? NativeHandle.Zero : self.Handle;

		public static NativeHandle GetNonNullHandle (this INativeObject self, string argumentName)
		{
			if (self is null)
				throw new ArgumentNullException (argumentName);
			return self.Handle;
		}
	}
}
