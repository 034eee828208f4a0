// The binding generator's ObjCRuntime.Messaging for this binding: one entry per message
// signature the generated classes send. On the device these are objc_msgSend imports; here each
// goes to the Objective-C runtime stand-in's message send (ObjCRuntime.Runtime.SendMessage),
// which reaches the SDK's stand-in native library.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Foundation;

namespace ObjCRuntime {
	[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	static internal class Messaging {
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static void void_objc_msgSend (IntPtr receiver, IntPtr selector) => Runtime.SendMessage (receiver, selector);

		[MethodImpl (MethodImplOptions.NoInlining)]
		public static void void_objc_msgSendSuper (IntPtr receiver, IntPtr selector) => Runtime.SendSuperMessage (receiver, selector);

		[MethodImpl (MethodImplOptions.NoInlining)]
		public static void void_objc_msgSend_IntPtr (IntPtr receiver, IntPtr selector, IntPtr arg1) => Runtime.SendMessage (receiver, selector, arg1);

		[MethodImpl (MethodImplOptions.NoInlining)]
		public static void void_objc_msgSendSuper_IntPtr (IntPtr receiver, IntPtr selector, IntPtr arg1) => Runtime.SendSuperMessage (receiver, selector, arg1);

		[MethodImpl (MethodImplOptions.NoInlining)]
		public static void void_objc_msgSend_IntPtr_IntPtr (IntPtr receiver, IntPtr selector, IntPtr arg1, IntPtr arg2) => Runtime.SendMessage (receiver, selector, arg1, arg2);

		[MethodImpl (MethodImplOptions.NoInlining)]
		public static void void_objc_msgSendSuper_IntPtr_IntPtr (IntPtr receiver, IntPtr selector, IntPtr arg1, IntPtr arg2) => Runtime.SendSuperMessage (receiver, selector, arg1, arg2);

		[MethodImpl (MethodImplOptions.NoInlining)]
		public static void void_objc_msgSend_bool (IntPtr receiver, IntPtr selector, bool arg1) => Runtime.SendMessage (receiver, selector, arg1);

		[MethodImpl (MethodImplOptions.NoInlining)]
		public static void void_objc_msgSendSuper_bool (IntPtr receiver, IntPtr selector, bool arg1) => Runtime.SendSuperMessage (receiver, selector, arg1);

		[MethodImpl (MethodImplOptions.NoInlining)]
		public static void void_objc_msgSend_nint (IntPtr receiver, IntPtr selector, nint arg1) => Runtime.SendMessage (receiver, selector, arg1);

		[MethodImpl (MethodImplOptions.NoInlining)]
		public static void void_objc_msgSendSuper_nint (IntPtr receiver, IntPtr selector, nint arg1) => Runtime.SendSuperMessage (receiver, selector, arg1);

		[MethodImpl (MethodImplOptions.NoInlining)]
		public static void void_objc_msgSend_NFloat (IntPtr receiver, IntPtr selector, NFloat arg1) => Runtime.SendMessage (receiver, selector, arg1);

		[MethodImpl (MethodImplOptions.NoInlining)]
		public static void void_objc_msgSendSuper_NFloat (IntPtr receiver, IntPtr selector, NFloat arg1) => Runtime.SendSuperMessage (receiver, selector, arg1);

		[MethodImpl (MethodImplOptions.NoInlining)]
		public static void void_objc_msgSend_UInt64 (IntPtr receiver, IntPtr selector, ulong arg1) => Runtime.SendMessage (receiver, selector, arg1);

		[MethodImpl (MethodImplOptions.NoInlining)]
		public static void void_objc_msgSendSuper_UInt64 (IntPtr receiver, IntPtr selector, ulong arg1) => Runtime.SendSuperMessage (receiver, selector, arg1);

		[MethodImpl (MethodImplOptions.NoInlining)]
		public static IntPtr IntPtr_objc_msgSend (IntPtr receiver, IntPtr selector) => AsHandle (Runtime.SendMessage (receiver, selector));

		[MethodImpl (MethodImplOptions.NoInlining)]
		public static IntPtr IntPtr_objc_msgSendSuper (IntPtr receiver, IntPtr selector) => AsHandle (Runtime.SendSuperMessage (receiver, selector));

		[MethodImpl (MethodImplOptions.NoInlining)]
		public static IntPtr IntPtr_objc_msgSend_IntPtr (IntPtr receiver, IntPtr selector, IntPtr arg1) => AsHandle (Runtime.SendMessage (receiver, selector, arg1));

		[MethodImpl (MethodImplOptions.NoInlining)]
		public static IntPtr IntPtr_objc_msgSendSuper_IntPtr (IntPtr receiver, IntPtr selector, IntPtr arg1) => AsHandle (Runtime.SendSuperMessage (receiver, selector, arg1));

		[MethodImpl (MethodImplOptions.NoInlining)]
		public unsafe static void void_objc_msgSend_IntPtr_BlockLiteral (IntPtr receiver, IntPtr selector, IntPtr arg1, BlockLiteral *arg2) => Runtime.SendMessage (receiver, selector, arg1, (IntPtr) arg2);

		// An object result comes back as its handle, as from the native call.
		static IntPtr AsHandle (object result) => result switch {
			IntPtr p => p,
			NativeHandle h => h,
			NSObject o => o.Handle,
			_ => IntPtr.Zero,
		};
	}
}
