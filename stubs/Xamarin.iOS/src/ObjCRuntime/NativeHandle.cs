// Stand-in for ObjCRuntime.NativeHandle: the pointer-sized handle of a native object.
using System;

namespace ObjCRuntime
{
	public readonly struct NativeHandle : IEquatable<NativeHandle>
	{
		readonly IntPtr handle;

		public static NativeHandle Zero => default (NativeHandle);

		public NativeHandle (IntPtr handle)
		{
			this.handle = handle;
		}

		public IntPtr Handle => handle;

		public static implicit operator IntPtr (NativeHandle value) => value.handle;
		public static implicit operator NativeHandle (IntPtr value) => new NativeHandle (value);

		public static bool operator == (NativeHandle left, NativeHandle right) => left.handle == right.handle;
		public static bool operator != (NativeHandle left, NativeHandle right) => left.handle != right.handle;
		public static bool operator == (NativeHandle left, IntPtr right) => left.handle == right;
		public static bool operator != (NativeHandle left, IntPtr right) => left.handle != right;

		public bool Equals (NativeHandle other) => other.handle == handle;
		public override bool Equals (object o) => o is NativeHandle h && h.handle == handle;
		public override int GetHashCode () => handle.GetHashCode ();
		public override string ToString () => "0x" + handle.ToString ("x");
	}

	public interface INativeObject
	{
		NativeHandle Handle { get; }
	}
}
