/*
 * Declares typed entry points into the Objective-C runtime's message-send functions so that
 * managed binding code can call native methods with fixed signatures. The native functions take a
 * receiver and a selector, then pass on whatever further arguments the called method expects. The
 * C# side therefore needs one extern declaration per argument and return shape, and every
 * declaration maps onto one of a few native symbols. Nearly every shape comes in a pair: a plain
 * send to an object, and a super send whose first argument points at an objc_super record so that
 * method lookup starts at a given class. Names spell out the return type, the entry point and each
 * argument type in order, while BOOL values travel as bytes and CGFloat values as NFloat so that
 * the widths match on both sides.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CoreGraphics;
using Foundation;
using ObjCRuntime;

namespace ApiDefinitions
{
	using nfloat = System.Runtime.InteropServices.NFloat;

	/// <summary>
	/// Holds only static extern declarations and no instance state. Because it is internal, only
	/// code in this assembly can reach it, always through the class name.
	/// </summary>
	internal static class Messaging
	{
		/// <summary>
		/// An explicit static constructor, even an empty one, stops the C# compiler from marking
		/// the type beforefieldinit. Type initialization then runs at the first access to a static
		/// member, not at a moment the runtime chooses.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static Messaging()
		{
		}

		/// <summary>
		/// Absolute path of the Objective-C runtime library. Every DllImport below names this
		/// constant, so changing it retargets all of them at once.
		/// </summary>
		internal const string LIBOBJC_DYLIB = "/usr/lib/libobjc.dylib";

		/// <summary>
		/// Static state shared by every user of this class. As a static reference field it holds
		/// null until some code assigns it.
		/// </summary>
		static internal System.Reflection.Assembly this_assembly;

		/// <summary>
		/// Zero-argument send that returns a raw pointer. The result is whatever the native method
		/// returns; an IntPtr return involves no retain or release on the managed side.
		/// </summary>
		[DllImport(LIBOBJC_DYLIB, EntryPoint = "objc_msgSend")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public extern static System.IntPtr IntPtr_objc_msgSend(System.IntPtr receiever, System.IntPtr selector);

		/// <summary>
		/// In the super form, the first argument is not the object itself but a pointer to an
		/// objc_super record that holds the receiver and the class where lookup begins. Passing a
		/// bare object handle here would make the runtime misread it.
		/// </summary>
		[DllImport(LIBOBJC_DYLIB, EntryPoint = "objc_msgSendSuper")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public extern static System.IntPtr IntPtr_objc_msgSendSuper(System.IntPtr receiever, System.IntPtr selector);

		/// <summary>
		/// One pointer-size argument, passed on right after the receiver and the selector.
		/// </summary>
		[DllImport(LIBOBJC_DYLIB, EntryPoint = "objc_msgSend")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public extern static System.IntPtr IntPtr_objc_msgSend_IntPtr(System.IntPtr receiever, System.IntPtr selector, System.IntPtr arg1);

		/// <summary>
		/// Super send with one pointer argument; it has the same objc_super requirement as every
		/// objc_msgSendSuper entry in this class.
		/// </summary>
		[DllImport(LIBOBJC_DYLIB, EntryPoint = "objc_msgSendSuper")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public extern static System.IntPtr IntPtr_objc_msgSendSuper_IntPtr(System.IntPtr receiever, System.IntPtr selector, System.IntPtr arg1);

		/// <summary>
		/// Returns NativeHandle instead of IntPtr. Both are pointer-size, so only the managed type
		/// of the result changes, and callers can hand it straight to APIs that take a handle.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSend(IntPtr receiver, IntPtr selector);

		/// <summary>
		/// Super counterpart for reaching a base-class implementation of a method that takes no
		/// arguments and returns an object.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSendSuper(IntPtr receiver, IntPtr selector);

		/// <summary>
		/// One object handle as the argument and no result, the form a method with a single object
		/// parameter needs when it is called only for its effect.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern void void_objc_msgSend_NativeHandle(IntPtr receiver, IntPtr selector, NativeHandle arg1);

		/// <summary>
		/// Super form of the one-handle, no-result send; the receiver argument is the objc_super
		/// record's address.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern void void_objc_msgSendSuper_NativeHandle(IntPtr receiver, IntPtr selector, NativeHandle arg1);

		/// <summary>
		/// Declared to return byte, not bool, because default P/Invoke marshaling treats bool as a
		/// 4-byte value while an Objective-C BOOL is one byte. Callers turn the result into a bool
		/// with a test such as result != 0.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern byte bool_objc_msgSend(IntPtr receiver, IntPtr selector);

		/// <summary>
		/// Super send with a BOOL result; read the byte the same way, with 0 meaning NO and any
		/// other value meaning YES.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern byte bool_objc_msgSendSuper(IntPtr receiver, IntPtr selector);

		/// <summary>
		/// The BOOL argument goes as a byte, so exactly one byte is marshaled; callers pass 1 for
		/// YES and 0 for NO.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern void void_objc_msgSend_bool(IntPtr receiver, IntPtr selector, byte arg1);

		/// <summary>
		/// Super form of the BOOL-argument send; the byte follows the same 0 or 1 rule.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern void void_objc_msgSendSuper_bool(IntPtr receiver, IntPtr selector, byte arg1);

		/// <summary>
		/// Returns NFloat through the alias declared at the top of the namespace. That type is 4
		/// bytes in 32-bit processes and 8 bytes in 64-bit ones, like CGFloat, whereas declaring
		/// float or double would read the wrong width on one of them.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern nfloat nfloat_objc_msgSend(IntPtr receiver, IntPtr selector);

		/// <summary>
		/// Super form of the CGFloat-returning send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern nfloat nfloat_objc_msgSendSuper(IntPtr receiver, IntPtr selector);

		/// <summary>
		/// CGFloat argument with no result. The NFloat parameter has the same width as the callee's
		/// CGFloat parameter, so neither side converts anything.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern void void_objc_msgSend_nfloat(IntPtr receiver, IntPtr selector, nfloat arg1);

		/// <summary>
		/// Super form of the CGFloat-argument send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern void void_objc_msgSendSuper_nfloat(IntPtr receiver, IntPtr selector, nfloat arg1);

		/// <summary>
		/// No arguments and no result, for methods called only for their side effect.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern void void_objc_msgSend(IntPtr receiver, IntPtr selector);

		/// <summary>
		/// Super form of the bare send; the receiver argument is the objc_super record's address,
		/// not the object.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern void void_objc_msgSendSuper(IntPtr receiver, IntPtr selector);

		/// <summary>
		/// Nine object handles in and one handle out. The runtime passes the arguments on
		/// unchecked, so their order must match the method's parameter order exactly.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSend_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3, NativeHandle arg4, NativeHandle arg5, NativeHandle arg6, NativeHandle arg7, NativeHandle arg8, NativeHandle arg9);

		/// <summary>
		/// Super form of the nine-handle send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3, NativeHandle arg4, NativeHandle arg5, NativeHandle arg6, NativeHandle arg7, NativeHandle arg8, NativeHandle arg9);

		/// <summary>
		/// One handle in and one handle out, for methods that take a single object and return an
		/// object.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSend_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1);

		/// <summary>
		/// Super form of the one-handle send that returns an object.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1);

		/// <summary>
		/// Pointer-size argument with no result. Unlike the NativeHandle form, the argument is an
		/// IntPtr, so callers can pass a raw pointer or a signed native integer such as an
		/// NSInteger value.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern void void_objc_msgSend_IntPtr(IntPtr receiver, IntPtr selector, IntPtr arg1);

		/// <summary>
		/// Super form of the IntPtr-argument send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern void void_objc_msgSendSuper_IntPtr(IntPtr receiver, IntPtr selector, IntPtr arg1);

		/// <summary>
		/// Returns UIntPtr, which has the width of an unsigned native integer such as NSUInteger: 4
		/// bytes in 32-bit processes and 8 in 64-bit ones.
		/// </summary>
		[DllImport(LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public extern static System.UIntPtr UIntPtr_objc_msgSend(System.IntPtr receiver, System.IntPtr selector);

		/// <summary>
		/// Super form of the UIntPtr-returning send.
		/// </summary>
		[DllImport(LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public extern static System.UIntPtr UIntPtr_objc_msgSendSuper(System.IntPtr receiver, System.IntPtr selector);

		/// <summary>
		/// Unsigned native integer argument and no result.
		/// </summary>
		[DllImport(LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public extern static void void_objc_msgSend_UIntPtr(System.IntPtr receiver, System.IntPtr selector, System.UIntPtr arg1);

		/// <summary>
		/// Super form of the UIntPtr-argument send.
		/// </summary>
		[DllImport(LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public extern static void void_objc_msgSendSuper_UIntPtr(System.IntPtr receiver, System.IntPtr selector, System.UIntPtr arg1);

		/// <summary>
		/// Three handles, then a signed and an unsigned pointer-size integer. For example, a call
		/// with (a, b, c, (IntPtr)5, (UIntPtr)2) passes the values in that order after the
		/// selector.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSend_NativeHandle_NativeHandle_NativeHandle_IntPtr_UIntPtr (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3, IntPtr arg4, UIntPtr arg5);

		/// <summary>
		/// Super form of the three-handle, IntPtr, UIntPtr send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle_IntPtr_UIntPtr (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3, IntPtr arg4, UIntPtr arg5);

		/// <summary>
		/// Takes one object and returns a one-byte BOOL, as a predicate method would; compare the
		/// byte with zero.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern byte bool_objc_msgSend_NativeHandle(IntPtr receiver, IntPtr selector, NativeHandle arg1);

		/// <summary>
		/// Super form of the predicate send; the byte result is read in the same way.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern byte bool_objc_msgSendSuper_NativeHandle(IntPtr receiver, IntPtr selector, NativeHandle arg1);

		/// <summary>
		/// Handle, handle, BOOL byte, handle. The declared order alone decides where each value
		/// lands, so reordering these parameters would shift every later argument.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSend_NativeHandle_NativeHandle_bool_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, byte arg3, NativeHandle arg4);

		/// <summary>
		/// Super form of the handle, handle, BOOL, handle send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle_NativeHandle_bool_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, byte arg3, NativeHandle arg4);

		/// <summary>
		/// One unsigned native integer in and an object out, for a method that takes an NSUInteger
		/// and returns an object.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSend_UIntPtr(IntPtr receiver, IntPtr selector, UIntPtr arg1);

		/// <summary>
		/// Super form of the UIntPtr-argument send that returns an object.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSendSuper_UIntPtr(IntPtr receiver, IntPtr selector, UIntPtr arg1);

		/// <summary>
		/// Seven handles in. The count must equal the number of arguments the selector takes: a
		/// selector with seven colons expects exactly seven arguments.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSend_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle(IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3, NativeHandle arg4, NativeHandle arg5, NativeHandle arg6, NativeHandle arg7);

		/// <summary>
		/// Super form of the seven-handle send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle(IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3, NativeHandle arg4, NativeHandle arg5, NativeHandle arg6, NativeHandle arg7);

		/// <summary>
		/// Eight-handle form. Alongside the 1- to 7-, 9- and 12-handle forms in this class, the
		/// selector's argument count picks which declaration applies.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSend_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle(IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3, NativeHandle arg4, NativeHandle arg5, NativeHandle arg6, NativeHandle arg7, NativeHandle arg8);

		/// <summary>
		/// Super form of the eight-handle send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle(IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3, NativeHandle arg4, NativeHandle arg5, NativeHandle arg6, NativeHandle arg7, NativeHandle arg8);

		/// <summary>
		/// Five handles in and one handle out.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSend_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3, NativeHandle arg4, NativeHandle arg5);

		/// <summary>
		/// Super form of the five-handle send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3, NativeHandle arg4, NativeHandle arg5);

		/// <summary>
		/// Four handles in and one handle out.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSend_NativeHandle_NativeHandle_NativeHandle_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3, NativeHandle arg4);

		/// <summary>
		/// Super form of the four-handle send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3, NativeHandle arg4);

		/// <summary>
		/// Six handles in and one handle out.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSend_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3, NativeHandle arg4, NativeHandle arg5, NativeHandle arg6);

		/// <summary>
		/// Super form of the six-handle send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3, NativeHandle arg4, NativeHandle arg5, NativeHandle arg6);

		/// <summary>
		/// Three handles in and one handle out.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSend_NativeHandle_NativeHandle_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3);

		/// <summary>
		/// Super form of the three-handle send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3);

		/// <summary>
		/// Two handles and no result, for a method with two object parameters called only for its
		/// effect.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern void void_objc_msgSend_NativeHandle_NativeHandle(IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2);

		/// <summary>
		/// Super form of the two-handle, no-result send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern void void_objc_msgSendSuper_NativeHandle_NativeHandle(IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2);

		/// <summary>
		/// Two handles, a BOOL byte, then a pointer-size integer. For example, YES goes as 1 and a
		/// count of 3 as (IntPtr)3.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSend_NativeHandle_NativeHandle_bool_IntPtr(IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, byte arg3, IntPtr arg4);

		/// <summary>
		/// Super form of the handle, handle, BOOL, IntPtr send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle_NativeHandle_bool_IntPtr(IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, byte arg3, IntPtr arg4);

		/// <summary>
		/// Two handles followed by two BOOL bytes, each 0 or 1, returning an object.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSend_NativeHandle_NativeHandle_bool_bool(IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, byte arg3, byte arg4);

		/// <summary>
		/// Super form of the two-handle, two-BOOL send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle_NativeHandle_bool_bool(IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, byte arg3, byte arg4);

		/// <summary>
		/// Same as the two-BOOL form, with a pointer-size integer added at the end.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSend_NativeHandle_NativeHandle_bool_bool_IntPtr(IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, byte arg3, byte arg4, IntPtr arg5);

		/// <summary>
		/// Super form of the two-handle, two-BOOL, IntPtr send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle_NativeHandle_bool_bool_IntPtr(IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, byte arg3, byte arg4, IntPtr arg5);

		/// <summary>
		/// Handle, two BOOL bytes, handle; the bytes are the second and third arguments.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSend_NativeHandle_bool_bool_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, byte arg2, byte arg3, NativeHandle arg4);

		/// <summary>
		/// Super form of the handle, BOOL, BOOL, handle send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle_bool_bool_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, byte arg2, byte arg3, NativeHandle arg4);

		/// <summary>
		/// Two handles in and one handle out.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSend_NativeHandle_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2);

		/// <summary>
		/// Super form of the two-handle send that returns an object.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2);

		/// <summary>
		/// Handle, BOOL byte, handle, returning an object.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSend_NativeHandle_bool_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, byte arg2, NativeHandle arg3);

		/// <summary>
		/// Super form of the handle, BOOL, handle send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle_bool_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, byte arg2, NativeHandle arg3);

		/// <summary>
		/// Handle then pointer-size integer, with no result.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern void void_objc_msgSend_NativeHandle_IntPtr(IntPtr receiver, IntPtr selector, NativeHandle arg1, IntPtr arg2);

		/// <summary>
		/// Super form of the handle, IntPtr send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern void void_objc_msgSendSuper_NativeHandle_IntPtr(IntPtr receiver, IntPtr selector, NativeHandle arg1, IntPtr arg2);

		/// <summary>
		/// Handle, pointer-size integer, handle, with no result.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern void void_objc_msgSend_NativeHandle_IntPtr_NativeHandle(IntPtr receiver, IntPtr selector, NativeHandle arg1, IntPtr arg2, NativeHandle arg3);

		/// <summary>
		/// Super form of the handle, IntPtr, handle send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern void void_objc_msgSendSuper_NativeHandle_IntPtr_NativeHandle(IntPtr receiver, IntPtr selector, NativeHandle arg1, IntPtr arg2, NativeHandle arg3);

		/// <summary>
		/// Handle, two pointer-size integers, handle, with no result.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern void void_objc_msgSend_NativeHandle_IntPtr_IntPtr_NativeHandle(IntPtr receiver, IntPtr selector, NativeHandle arg1, IntPtr arg2, IntPtr arg3, NativeHandle arg4);

		/// <summary>
		/// Super form of the handle, IntPtr, IntPtr, handle send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern void void_objc_msgSendSuper_NativeHandle_IntPtr_IntPtr_NativeHandle(IntPtr receiver, IntPtr selector, NativeHandle arg1, IntPtr arg2, IntPtr arg3, NativeHandle arg4);

		/// <summary>
		/// Ten mixed arguments: two handles, a BOOL byte, three pointer-size integers and four
		/// handles. With the receiver and the selector that makes twelve native arguments, more
		/// than the integer argument registers of common 64-bit conventions hold, so the later ones
		/// go on the stack.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern void void_objc_msgSend_NativeHandle_NativeHandle_bool_IntPtr_IntPtr_IntPtr_NativeHandle_NativeHandle_NativeHandle_NativeHandle(IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, byte arg3, IntPtr arg4, IntPtr arg5, IntPtr arg6, NativeHandle arg7, NativeHandle arg8, NativeHandle arg9, NativeHandle arg10);

		/// <summary>
		/// Super form of the ten-argument mixed send; the objc_super pointer takes the receiver's
		/// place.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern void void_objc_msgSendSuper_NativeHandle_NativeHandle_bool_IntPtr_IntPtr_IntPtr_NativeHandle_NativeHandle_NativeHandle_NativeHandle(IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, byte arg3, IntPtr arg4, IntPtr arg5, IntPtr arg6, NativeHandle arg7, NativeHandle arg8, NativeHandle arg9, NativeHandle arg10);

		/// <summary>
		/// Same sequence as the ten-argument form, with an extra BOOL byte as arg10 just before the
		/// final handle.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern void void_objc_msgSend_NativeHandle_NativeHandle_bool_IntPtr_IntPtr_IntPtr_NativeHandle_NativeHandle_NativeHandle_bool_NativeHandle(IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, byte arg3, IntPtr arg4, IntPtr arg5, IntPtr arg6, NativeHandle arg7, NativeHandle arg8, NativeHandle arg9, byte arg10, NativeHandle arg11);

		/// <summary>
		/// Super form of the eleven-argument mixed send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern void void_objc_msgSendSuper_NativeHandle_NativeHandle_bool_IntPtr_IntPtr_IntPtr_NativeHandle_NativeHandle_NativeHandle_bool_NativeHandle(IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, byte arg3, IntPtr arg4, IntPtr arg5, IntPtr arg6, NativeHandle arg7, NativeHandle arg8, NativeHandle arg9, byte arg10, NativeHandle arg11);

		/// <summary>
		/// Adds a second trailing BOOL byte, so arg10 and arg11 are both 0-or-1 bytes placed before
		/// the last handle.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern void void_objc_msgSend_NativeHandle_NativeHandle_bool_IntPtr_IntPtr_IntPtr_NativeHandle_NativeHandle_NativeHandle_bool_bool_NativeHandle(IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, byte arg3, IntPtr arg4, IntPtr arg5, IntPtr arg6, NativeHandle arg7, NativeHandle arg8, NativeHandle arg9, byte arg10, byte arg11, NativeHandle arg12);

		/// <summary>
		/// Super form of the twelve-argument mixed send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern void void_objc_msgSendSuper_NativeHandle_NativeHandle_bool_IntPtr_IntPtr_IntPtr_NativeHandle_NativeHandle_NativeHandle_bool_bool_NativeHandle(IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, byte arg3, IntPtr arg4, IntPtr arg5, IntPtr arg6, NativeHandle arg7, NativeHandle arg8, NativeHandle arg9, byte arg10, byte arg11, NativeHandle arg12);

		/// <summary>
		/// Three leading handles instead of two, otherwise the same sequence as the previous shape,
		/// so the BOOL bytes now sit at arg4, arg11 and arg12.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern void void_objc_msgSend_NativeHandle_NativeHandle_NativeHandle_bool_IntPtr_IntPtr_IntPtr_NativeHandle_NativeHandle_NativeHandle_bool_bool_NativeHandle(IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3, byte arg4, IntPtr arg5, IntPtr arg6, IntPtr arg7, NativeHandle arg8, NativeHandle arg9, NativeHandle arg10, byte arg11, byte arg12, NativeHandle arg13);

		/// <summary>
		/// Super form of the thirteen-argument mixed send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern void void_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle_bool_IntPtr_IntPtr_IntPtr_NativeHandle_NativeHandle_NativeHandle_bool_bool_NativeHandle(IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3, byte arg4, IntPtr arg5, IntPtr arg6, IntPtr arg7, NativeHandle arg8, NativeHandle arg9, NativeHandle arg10, byte arg11, byte arg12, NativeHandle arg13);

		/// <summary>
		/// Three handles, a pointer-size integer, then a handle, returning an object.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSend_NativeHandle_NativeHandle_NativeHandle_IntPtr_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3, IntPtr arg4, NativeHandle arg5);

		/// <summary>
		/// Super form of the three-handle, IntPtr, handle send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle_IntPtr_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3, IntPtr arg4, NativeHandle arg5);

		/// <summary>
		/// Two handles and a trailing pointer-size integer, returning an object.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSend_NativeHandle_NativeHandle_IntPtr (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, IntPtr arg3);

		/// <summary>
		/// Super form of the handle, handle, IntPtr send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle_NativeHandle_IntPtr (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, IntPtr arg3);

		/// <summary>
		/// Twelve handles in, the longest all-object form in this class.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSend_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3, NativeHandle arg4, NativeHandle arg5, NativeHandle arg6, NativeHandle arg7, NativeHandle arg8, NativeHandle arg9, NativeHandle arg10, NativeHandle arg11, NativeHandle arg12);

		/// <summary>
		/// Super form of the twelve-handle send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3, NativeHandle arg4, NativeHandle arg5, NativeHandle arg6, NativeHandle arg7, NativeHandle arg8, NativeHandle arg9, NativeHandle arg10, NativeHandle arg11, NativeHandle arg12);

		/// <summary>
		/// Six handles, a pointer-size integer as arg7, then two more handles.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSend_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_IntPtr_NativeHandle_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3, NativeHandle arg4, NativeHandle arg5, NativeHandle arg6, IntPtr arg7, NativeHandle arg8, NativeHandle arg9);

		/// <summary>
		/// Super form of the six-handle, IntPtr, two-handle send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_NativeHandle_IntPtr_NativeHandle_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3, NativeHandle arg4, NativeHandle arg5, NativeHandle arg6, IntPtr arg7, NativeHandle arg8, NativeHandle arg9);

		/// <summary>
		/// Handle, handle, pointer-size integer, handle, returning an object.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSend_NativeHandle_NativeHandle_IntPtr_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, IntPtr arg3, NativeHandle arg4);

		/// <summary>
		/// Super form of the handle, handle, IntPtr, handle send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle_NativeHandle_IntPtr_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, IntPtr arg3, NativeHandle arg4);

		/// <summary>
		/// Three handles, a BOOL byte as arg4, then three handles.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSend_NativeHandle_NativeHandle_NativeHandle_bool_NativeHandle_NativeHandle_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3, byte arg4, NativeHandle arg5, NativeHandle arg6, NativeHandle arg7);

		/// <summary>
		/// Super form of the three-handle, BOOL, three-handle send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle_bool_NativeHandle_NativeHandle_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3, byte arg4, NativeHandle arg5, NativeHandle arg6, NativeHandle arg7);

		/// <summary>
		/// Same as the previous shape, but with four handles after the BOOL byte.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSend_NativeHandle_NativeHandle_NativeHandle_bool_NativeHandle_NativeHandle_NativeHandle_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3, byte arg4, NativeHandle arg5, NativeHandle arg6, NativeHandle arg7, NativeHandle arg8);

		/// <summary>
		/// Super form of the three-handle, BOOL, four-handle send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle_bool_NativeHandle_NativeHandle_NativeHandle_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3, byte arg4, NativeHandle arg5, NativeHandle arg6, NativeHandle arg7, NativeHandle arg8);

		/// <summary>
		/// The CGRect goes by value as its four CGFloat fields. For example, a rectangle at (0, 0)
		/// sized 320 by 50 is copied whole into the call rather than passed by pointer.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSend_NativeHandle_bool_NativeHandle_CGRect(IntPtr receiver, IntPtr selector, NativeHandle arg1, byte arg2, NativeHandle arg3, CGRect arg4);

		/// <summary>
		/// Super form of the handle, BOOL, handle, CGRect send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle_bool_NativeHandle_CGRect(IntPtr receiver, IntPtr selector, NativeHandle arg1, byte arg2, NativeHandle arg3, CGRect arg4);

		/// <summary>
		/// The BOOL byte comes first here, then a pointer-size integer, a handle and a CGRect by
		/// value.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSend_bool_IntPtr_NativeHandle_CGRect(IntPtr receiver, IntPtr selector, byte arg1, IntPtr arg2, NativeHandle arg3, CGRect arg4);

		/// <summary>
		/// Super form of the BOOL, IntPtr, handle, CGRect send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSendSuper_bool_IntPtr_NativeHandle_CGRect(IntPtr receiver, IntPtr selector, byte arg1, IntPtr arg2, NativeHandle arg3, CGRect arg4);

		/// <summary>
		/// Handle, BOOL byte, pointer-size integer, handle, then a CGRect by value.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSend_NativeHandle_bool_IntPtr_NativeHandle_CGRect(IntPtr receiver, IntPtr selector, NativeHandle arg1, byte arg2, IntPtr arg3, NativeHandle arg4, CGRect arg5);

		/// <summary>
		/// Super form of the five-argument CGRect send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle_bool_IntPtr_NativeHandle_CGRect(IntPtr receiver, IntPtr selector, NativeHandle arg1, byte arg2, IntPtr arg3, NativeHandle arg4, CGRect arg5);

		/// <summary>
		/// Handle and two pointer-size integers, with no result.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern void void_objc_msgSend_NativeHandle_IntPtr_IntPtr(IntPtr receiver, IntPtr selector, NativeHandle arg1, IntPtr arg2, IntPtr arg3);

		/// <summary>
		/// Super form of the handle, IntPtr, IntPtr send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern void void_objc_msgSendSuper_NativeHandle_IntPtr_IntPtr(IntPtr receiver, IntPtr selector, NativeHandle arg1, IntPtr arg2, IntPtr arg3);

		/// <summary>
		/// Handle, two pointer-size integers, two handles, with no result.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern void void_objc_msgSend_NativeHandle_IntPtr_IntPtr_NativeHandle_NativeHandle(IntPtr receiver, IntPtr selector, NativeHandle arg1, IntPtr arg2, IntPtr arg3, NativeHandle arg4, NativeHandle arg5);

		/// <summary>
		/// Super form of the handle, IntPtr, IntPtr, two-handle send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern void void_objc_msgSendSuper_NativeHandle_IntPtr_IntPtr_NativeHandle_NativeHandle(IntPtr receiver, IntPtr selector, NativeHandle arg1, IntPtr arg2, IntPtr arg3, NativeHandle arg4, NativeHandle arg5);

		/// <summary>
		/// Two handles, two pointer-size integers, two handles, with no result.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern void void_objc_msgSend_NativeHandle_NativeHandle_IntPtr_IntPtr_NativeHandle_NativeHandle(IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, IntPtr arg3, IntPtr arg4, NativeHandle arg5, NativeHandle arg6);

		/// <summary>
		/// Super form of the six-argument handle and IntPtr send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern void void_objc_msgSendSuper_NativeHandle_NativeHandle_IntPtr_IntPtr_NativeHandle_NativeHandle(IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, IntPtr arg3, IntPtr arg4, NativeHandle arg5, NativeHandle arg6);

		/// <summary>
		/// Handle, two pointer-size integers, then a CGFloat. For example, 0.5 is passed as
		/// (nfloat)0.5 so that its width matches the callee's parameter.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern void void_objc_msgSend_NativeHandle_IntPtr_IntPtr_nfloat(IntPtr receiver, IntPtr selector, NativeHandle arg1, IntPtr arg2, IntPtr arg3, nfloat arg4);

		/// <summary>
		/// Super form of the handle, IntPtr, IntPtr, CGFloat send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern void void_objc_msgSendSuper_NativeHandle_IntPtr_IntPtr_nfloat(IntPtr receiver, IntPtr selector, NativeHandle arg1, IntPtr arg2, IntPtr arg3, nfloat arg4);

		/// <summary>
		/// Four handles and no result.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern void void_objc_msgSend_NativeHandle_NativeHandle_NativeHandle_NativeHandle(IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3, NativeHandle arg4);

		/// <summary>
		/// Super form of the four-handle, no-result send.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public static extern void void_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle_NativeHandle(IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3, NativeHandle arg4);

		/// <summary>
		/// Two raw pointer arguments with a handle result.
		/// </summary>
		[DllImport(LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public extern static NativeHandle NativeHandle_objc_msgSend_IntPtr_IntPtr(System.IntPtr receiver, System.IntPtr selector, System.IntPtr arg1, System.IntPtr arg2);

		/// <summary>
		/// Super form of the two-IntPtr send that returns an object.
		/// </summary>
		[DllImport(LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public extern static NativeHandle NativeHandle_objc_msgSendSuper_IntPtr_IntPtr(System.IntPtr receiver, System.IntPtr selector, System.IntPtr arg1, System.IntPtr arg2);

		/// <summary>
		/// Returns a CGSize by value. This plain entry point is only correct where a struct of two
		/// CGFloats comes back in registers; where it is returned through memory, the stret form
		/// below applies.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static CGSize CGSize_objc_msgSend_IntPtr_CGSize_nfloat(System.IntPtr receiver, System.IntPtr selector, System.IntPtr arg1, CGSize arg2, nfloat arg3);

		/// <summary>
		/// Super form of the by-value CGSize return, with the same architecture condition as the
		/// plain form.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static CGSize CGSize_objc_msgSendSuper_IntPtr_CGSize_nfloat(System.IntPtr receiver, System.IntPtr selector, System.IntPtr arg1, CGSize arg2, nfloat arg3);

		/// <summary>
		/// Struct-return form: the runtime writes the CGSize through the hidden pointer that comes
		/// first, before the receiver. The caller declares a CGSize local, passes its address and
		/// reads it after the call. The arm64 runtime has no objc_msgSend_stret, so this form fits
		/// only architectures that return such structs through memory.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend_stret")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public unsafe extern static void CGSize_objc_msgSend_stret_IntPtr_CGSize_nfloat(CGSize *retval, System.IntPtr receiver, System.IntPtr selector, System.IntPtr arg1, CGSize arg2, nfloat arg3);

		/// <summary>
		/// Super struct-return form: retval comes first, then the objc_super pointer, the selector
		/// and the arguments.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper_stret")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public unsafe extern static void CGSize_objc_msgSendSuper_stret_IntPtr_CGSize_nfloat(CGSize *retval, System.IntPtr receiver, System.IntPtr selector, System.IntPtr arg1, CGSize arg2, nfloat arg3);

		/// <summary>
		/// Four handles and a trailing pointer-size integer, returning an object.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static NativeHandle NativeHandle_objc_msgSend_NativeHandle_NativeHandle_NativeHandle_NativeHandle_IntPtr (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3, NativeHandle arg4, IntPtr arg5);

		/// <summary>
		/// Super form of the previous call. As with every Super entry in this class, the receiver
		/// argument is the address of an objc_super record, which the caller must keep valid for
		/// the whole call.
		/// </summary>
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		[MethodImpl (MethodImplOptions.NoInlining)]
		public extern static NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle_NativeHandle_IntPtr (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3, NativeHandle arg4, IntPtr arg5);
	}
}
