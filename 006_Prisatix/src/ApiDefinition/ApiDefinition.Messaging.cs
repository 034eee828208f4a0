/*
 * Declares typed P/Invoke entry points onto the Objective-C runtime's objc_msgSend and
 * objc_msgSendSuper, with one declaration per distinct return-and-argument signature. Each name
 * spells its signature: return type, function, then argument types in order. For example,
 * NativeHandle_objc_msgSend_NativeHandle_NativeHandle returns a handle and takes two handles after
 * the receiver and selector. Signatures come in pairs, where the msgSend form dispatches on the
 * object itself and the msgSendSuper form starts lookup at a class named in an objc_super record.
 * A caller must pick the declaration whose shape matches the native method exactly.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Foundation;
using ObjCRuntime;
using CoreFoundation;
using CoreGraphics;


#nullable enable

namespace ApiDefinition {
	// This class bridges native methods that we could not re-generate correctly with objective-sharpie
	// as objective-sharpie is parsing the headers directly, some config variables are not picked up
	// hence some enums and parameters are outputted incorrectly.
	// As we're using framework headers, we don't actually have a way to bypass the precompiler
	// and let objective-sharpie find the right config. So we need to take control over the messaging system
	static internal class Messaging {

		/// <summary>
		/// Absolute path of the system Objective-C runtime library; every DllImport below resolves
		/// its entry point from this one constant, so changing it redirects all of them at once.
		/// </summary>
		internal const string LIBOBJC_DYLIB = "/usr/lib/libobjc.dylib";

		/// <summary>
		/// Assembly that contains this class, captured once when the type initialises.
		/// </summary>
		static internal Assembly this_assembly = typeof (Messaging).Assembly;

		/// <summary>
		/// objc_msgSend jumps to the method's implementation without touching the argument
		/// registers, so the declared signature alone decides where .NET places arguments and where
		/// it reads the result. A declaration that differs from the native method's signature
		/// passes wrong values or reads the wrong register; here receiver and selector are raw
		/// pointers and a pointer-sized result comes back.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static nint IntPtr_objc_msgSend (nint receiever, nint selector) ;

		/// <summary>
		/// objc_msgSendSuper takes, in place of the object, a pointer to an objc_super struct
		/// holding the instance and a class; method lookup begins at that class, which lets an
		/// override reach the superclass implementation. That struct must stay alive and unmoved
		/// for the whole call.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static nint IntPtr_objc_msgSendSuper (nint receiever, nint selector) ;

		/// <summary>
		/// One extra pointer-sized argument after the selector; on arm64 the receiver goes in x0,
		/// the selector in x1 and arg1 in x2.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static nint IntPtr_objc_msgSend_IntPtr (nint receiever, nint selector, nint arg1) ;

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static nint IntPtr_objc_msgSendSuper_IntPtr (nint receiever, nint selector, nint arg1) ;

		/// <summary>
		/// An int return reads 32 bits of the integer result register, which matches native methods
		/// that return a 32-bit value.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static int int_objc_msgSend (nint receiver, nint selector) ;

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static int int_objc_msgSendSuper (nint receiver, nint selector) ;

		/// <summary>
		/// Each int and handle still takes a whole integer register on arm64: arg1 goes in x2, and
		/// arg2 to arg4 go in x3 to x5.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static void void_objc_msgSend_int_NativeHandle_NativeHandle_NativeHandle (nint receiver, nint selector, int arg1, NativeHandle arg2, NativeHandle arg3, NativeHandle arg4) ;

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static void void_objc_msgSendSuper_int_NativeHandle_NativeHandle_NativeHandle (nint receiver, nint selector, int arg1, NativeHandle arg2, NativeHandle arg3, NativeHandle arg4) ;

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static int int_objc_msgSend_int_NativeHandle_NativeHandle_NativeHandle_NativeHandle (nint receiver, nint selector, int arg1, NativeHandle arg2, NativeHandle arg3, NativeHandle arg4, NativeHandle arg5) ;

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static int int_objc_msgSendSuper_int_NativeHandle_NativeHandle_NativeHandle_NativeHandle (nint receiver, nint selector, int arg1, NativeHandle arg2, NativeHandle arg3, NativeHandle arg4, NativeHandle arg5) ;

		/// <summary>
		/// NativeHandle is a pointer-sized struct around a native pointer, so it travels in the
		/// same register an nint would; these overloads only change the type seen on the managed
		/// side.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static NativeHandle NativeHandle_objc_msgSend_NativeHandle (nint receiver, nint selector, NativeHandle arg1) ;

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle (nint receiver, nint selector, NativeHandle arg1) ;

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static NativeHandle NativeHandle_objc_msgSend_NativeHandle_NativeHandle (nint receiver, nint selector, NativeHandle arg1, NativeHandle arg2) ;

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle_NativeHandle (nint receiver, nint selector, NativeHandle arg1, NativeHandle arg2) ;

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static int int_objc_msgSend_NativeHandle (nint receiver, nint selector, NativeHandle arg1) ;

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static int int_objc_msgSendSuper_NativeHandle (nint receiver, nint selector, NativeHandle arg1) ;

		/// <summary>
		/// long is 64 bits on every platform, unlike int, so arg2 fills a full integer register; on
		/// arm64 that gives receiver x0, selector x1, arg1 x2, arg2 x3.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static int int_objc_msgSend_NativeHandle_Int64 (nint receiver, nint selector, NativeHandle arg1, long arg2) ;

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static int int_objc_msgSendSuper_NativeHandle_Int64 (nint receiver, nint selector, NativeHandle arg1, long arg2) ;

		/// <summary>
		/// The double goes in a floating-point register (d0 on arm64), not after arg1 in the
		/// integer registers; declaring it as an integer type would leave the callee reading a d0
		/// that was never set.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static int int_objc_msgSend_NativeHandle_Double (nint receiver, nint selector, NativeHandle arg1, double arg2) ;

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static int int_objc_msgSendSuper_NativeHandle_Double (nint receiver, nint selector, NativeHandle arg1, double arg2) ;

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static int int_objc_msgSend_NativeHandle_NativeHandle (nint receiver, nint selector, NativeHandle arg1, NativeHandle arg2) ;

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static int int_objc_msgSendSuper_NativeHandle_NativeHandle (nint receiver, nint selector, NativeHandle arg1, NativeHandle arg2) ;

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static int int_objc_msgSend_NativeHandle_int (nint receiver, nint selector, NativeHandle arg1, int arg2) ;

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static int int_objc_msgSendSuper_NativeHandle_int (nint receiver, nint selector, NativeHandle arg1, int arg2) ;

		/// <summary>
		/// Objective-C BOOL is one byte, while a managed bool in DllImport defaults to a four-byte
		/// Win32 BOOL, so the result is declared as byte; zero means false and any non-zero byte
		/// means true.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static byte bool_objc_msgSend (nint receiver, nint selector) ;

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static byte bool_objc_msgSendSuper (nint receiver, nint selector) ;

		/// <summary>
		/// The same byte rule applies to a BOOL argument: pass 1 for true and 0 for false rather
		/// than a managed bool.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static void void_objc_msgSend_bool (nint receiver, nint selector, byte arg1) ;

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static void void_objc_msgSendSuper_bool (nint receiver, nint selector, byte arg1) ;

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static void void_objc_msgSend_int (nint receiver, nint selector, int arg1) ;

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static void void_objc_msgSendSuper_int (nint receiver, nint selector, int arg1) ;

		/// <summary>
		/// Two 64-bit integers follow the handle; on arm64, arg1 sits in x2, arg2 in x3 and arg3 in
		/// x4.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static int int_objc_msgSend_NativeHandle_Int64_Int64 (nint receiver, nint selector, NativeHandle arg1, long arg2, long arg3) ;

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static int int_objc_msgSendSuper_NativeHandle_Int64_Int64 (nint receiver, nint selector, NativeHandle arg1, long arg2, long arg3) ;

		/// <summary>
		/// Returns the result as NativeHandle rather than nint; the bits are the same as
		/// IntPtr_objc_msgSend and only the managed type differs.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static NativeHandle NativeHandle_objc_msgSend (nint receiver, nint selector) ;

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static NativeHandle NativeHandle_objc_msgSendSuper (nint receiver, nint selector) ;

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static int int_objc_msgSend_bool (nint receiver, nint selector, byte arg1) ;

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static int int_objc_msgSendSuper_bool (nint receiver, nint selector, byte arg1) ;

		/// <summary>
		/// Nine arguments after the receiver and selector exceed arm64's eight integer argument
		/// registers. The receiver goes in x0, the selector in x1, arg1 to arg6 in x2 to x7, and
		/// arg7 on the stack. Both bytes take a register slot of their own, so their positions must
		/// match the native method exactly.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static int int_objc_msgSend_bool_NativeHandle_bool_NativeHandle_NativeHandle_NativeHandle_NativeHandle (nint receiver, nint selector, byte arg1, NativeHandle arg2, byte arg3, NativeHandle arg4, NativeHandle arg5, NativeHandle arg6, NativeHandle arg7) ;

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static int int_objc_msgSendSuper_bool_NativeHandle_bool_NativeHandle_NativeHandle_NativeHandle_NativeHandle (nint receiver, nint selector, byte arg1, NativeHandle arg2, byte arg3, NativeHandle arg4, NativeHandle arg5, NativeHandle arg6, NativeHandle arg7) ;

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static int int_objc_msgSend_bool_NativeHandle_NativeHandle_NativeHandle (nint receiver, nint selector, byte arg1, NativeHandle arg2, NativeHandle arg3, NativeHandle arg4) ;

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static int int_objc_msgSendSuper_bool_NativeHandle_NativeHandle_NativeHandle (nint receiver, nint selector, byte arg1, NativeHandle arg2, NativeHandle arg3, NativeHandle arg4) ;

		/// <summary>
		/// Twelve values in all: the receiver in x0, the selector in x1, arg1 to arg6 in x2 to x7
		/// (arg6 being the second byte), then arg7 to arg10 on the stack in that order.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static int int_objc_msgSend_bool_NativeHandle_NativeHandle_NativeHandle_NativeHandle_bool_NativeHandle_NativeHandle_NativeHandle_NativeHandle (nint receiver, nint selector, byte arg1, NativeHandle arg2, NativeHandle arg3, NativeHandle arg4, NativeHandle arg5, byte arg6, NativeHandle arg7, NativeHandle arg8, NativeHandle arg9, NativeHandle arg10) ;

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static int int_objc_msgSendSuper_bool_NativeHandle_NativeHandle_NativeHandle_NativeHandle_bool_NativeHandle_NativeHandle_NativeHandle_NativeHandle (nint receiver, nint selector, byte arg1, NativeHandle arg2, NativeHandle arg3, NativeHandle arg4, NativeHandle arg5, byte arg6, NativeHandle arg7, NativeHandle arg8, NativeHandle arg9, NativeHandle arg10) ;

		/// <summary>
		/// The void forms discard whatever the callee leaves in the result register.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static void void_objc_msgSend_NativeHandle (nint receiver, nint selector, NativeHandle arg1) ;

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static void void_objc_msgSendSuper_NativeHandle (nint receiver, nint selector, NativeHandle arg1) ;

		/// <summary>
		/// Byte result under the same BOOL rule as bool_objc_msgSend, with one handle argument.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static byte bool_objc_msgSend_NativeHandle (nint receiver, nint selector, NativeHandle arg1) ;

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static byte bool_objc_msgSendSuper_NativeHandle (nint receiver, nint selector, NativeHandle arg1) ;

		/// <summary>
		/// The int comes before the handle here; argument order is part of the signature, so a
		/// native method taking the handle first needs its own declaration.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static void void_objc_msgSend_int_NativeHandle (nint receiver, nint selector, int arg1, NativeHandle arg2) ;

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static void void_objc_msgSendSuper_int_NativeHandle (nint receiver, nint selector, int arg1, NativeHandle arg2) ;

		/// <summary>
		/// Two handle arguments and no result; the Super form below follows the same objc_super
		/// rule as every other Super declaration.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static void void_objc_msgSend_NativeHandle_NativeHandle (nint receiver, nint selector, NativeHandle arg1, NativeHandle arg2) ;

		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static void void_objc_msgSendSuper_NativeHandle_NativeHandle (nint receiver, nint selector, NativeHandle arg1, NativeHandle arg2) ;
	}
}
