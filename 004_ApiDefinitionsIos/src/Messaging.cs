/*
 * Declares typed P/Invoke entry points into the Objective-C runtime's message-send functions, so
 * managed code can call an Objective-C method on iOS with that method's exact native argument and
 * return types. Each declaration binds one fixed signature to objc_msgSend, and a twin binds the
 * same signature to objc_msgSendSuper. Signatures that return a CGPoint, CGRect or CGSize also get
 * objc_msgSend_stret and objc_msgSendSuper_stret twins, which write the result through a pointer
 * instead of returning it. Each name spells out its signature as return type, entry point, then
 * argument types in order, so a binding is picked by name and every call goes straight to native
 * code.
 */
#nullable enable

#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
#pragma warning disable CA1707 // Remove the underscores from member name
#pragma warning disable CA2101 // Specify marshaling for P/Invoke string arguments

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using ObjCRuntime;
using CoreGraphics;
namespace ApiDefinitions.Ios {
	/// <summary>
	/// The class has no access modifier, so it is internal, and its public members are reachable
	/// only from this assembly even though they are declared public.
	/// </summary>
	static class Messaging {
		static internal System.Reflection.Assembly this_assembly;
		/// <summary>
		/// This must be a const because DllImport arguments have to be compile-time constants.
		/// Every declaration below loads its entry point from this one path, so changing it
		/// retargets all of them at once.
		/// </summary>
		internal const string LIBOBJC_DYLIB = "/usr/lib/libobjc.dylib";

		/// <summary>
		/// objc_msgSend looks up the selector's method on the receiver's class and jumps to it with
		/// the remaining arguments left as they are. That is why the managed signature must match
		/// the target method's native signature exactly. A nil receiver makes the call return 0
		/// without running any method. NoInlining keeps the JIT from folding this stub into its
		/// callers.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static IntPtr IntPtr_objc_msgSend (IntPtr receiever, IntPtr selector);

		/// <summary>
		/// objc_msgSendSuper takes, in place of an object, a pointer to an objc_super record that
		/// holds the receiver and the class at which method lookup begins. Passing a plain object
		/// pointer here would make the runtime read that object as such a record.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static IntPtr IntPtr_objc_msgSendSuper (IntPtr receiever, IntPtr selector);

		/// <summary>
		/// The one pointer-sized argument after the selector goes out bit for bit, so it can carry
		/// any pointer value the target method expects.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static IntPtr IntPtr_objc_msgSend_IntPtr (IntPtr receiever, IntPtr selector, IntPtr arg1);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static IntPtr IntPtr_objc_msgSendSuper_IntPtr (IntPtr receiever, IntPtr selector, IntPtr arg1);

		/// <summary>
		/// Returning the ObjCRuntime NativeHandle instead of IntPtr gives callers a typed handle
		/// with the same pointer-sized native layout. The native call is the same as the IntPtr
		/// form above.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static NativeHandle NativeHandle_objc_msgSend (IntPtr receiver, IntPtr selector);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static NativeHandle NativeHandle_objc_msgSendSuper (IntPtr receiver, IntPtr selector);

		/// <summary>
		/// A void return suits methods whose result is not wanted: whatever the method leaves in
		/// the return register is discarded.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1);

		/// <summary>
		/// UIntPtr matches an unsigned native integer of pointer width, 4 bytes on a 32-bit process
		/// and 8 on a 64-bit one, so the argument width follows the process.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend_NativeHandle_UIntPtr (IntPtr receiver, IntPtr selector, NativeHandle arg1, UIntPtr arg2);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper_NativeHandle_UIntPtr (IntPtr receiver, IntPtr selector, NativeHandle arg1, UIntPtr arg2);

		/// <summary>
		/// The native BOOL is read as a single byte rather than as a managed bool, because default
		/// P/Invoke marshaling treats bool as a 4-byte value. Reading 4 bytes where the callee set
		/// only one could pick up stray upper bytes. Any nonzero byte means YES, so 1 is true and 0
		/// is false.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static byte bool_objc_msgSend (IntPtr receiver, IntPtr selector);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static byte bool_objc_msgSendSuper (IntPtr receiver, IntPtr selector);

		/// <summary>
		/// Arguments follow the same one-byte rule: pass 1 for YES and 0 for NO.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend_bool (IntPtr receiver, IntPtr selector, byte arg1);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper_bool (IntPtr receiver, IntPtr selector, byte arg1);

		/// <summary>
		/// The handle argument becomes the method's first parameter after the implicit self and
		/// _cmd, which the receiver and selector supply.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static NativeHandle NativeHandle_objc_msgSend_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1);

		/// <summary>
		/// The two handles map to the method's first and second parameters by position. Nothing
		/// checks types at this boundary, so swapping them would silently swap the native
		/// arguments.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static NativeHandle NativeHandle_objc_msgSend_NativeHandle_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2);

		/// <summary>
		/// Two BOOL arguments, each one byte, with 1 for YES and 0 for NO as above.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend_bool_bool (IntPtr receiver, IntPtr selector, byte arg1, byte arg2);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper_bool_bool (IntPtr receiver, IntPtr selector, byte arg1, byte arg2);

		/// <summary>
		/// nfloat is a pointer-width floating point value, float on 32-bit and double on 64-bit. It
		/// therefore matches CGFloat parameters on either word size, for example 4 plus 4 bytes of
		/// arguments on 32-bit and 8 plus 8 on 64-bit.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend_nfloat_nfloat (IntPtr receiver, IntPtr selector, nfloat arg1, nfloat arg2);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper_nfloat_nfloat (IntPtr receiver, IntPtr selector, nfloat arg1, nfloat arg2);

		/// <summary>
		/// Two handle arguments with no result, used when a method takes two objects purely for its
		/// effect.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend_NativeHandle_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper_NativeHandle_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2);

		/// <summary>
		/// No arguments and no result: the selector is sent only for its side effect.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend (IntPtr receiver, IntPtr selector);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper (IntPtr receiver, IntPtr selector);

		/// <summary>
		/// Handles and a byte are mixed here, and each is placed by position under the platform's C
		/// calling convention. arg4 must stay a byte so that it lines up with a BOOL parameter.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static IntPtr IntPtr_objc_msgSend_NativeHandle_NativeHandle_NativeHandle_bool (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3, byte arg4);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static IntPtr IntPtr_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle_bool (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3, byte arg4);

		/// <summary>
		/// This has the same layout as the form above plus a trailing handle. Adding or dropping an
		/// argument needs a new declaration, because the runtime cannot adapt a call to a different
		/// arity.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static IntPtr IntPtr_objc_msgSend_NativeHandle_NativeHandle_NativeHandle_bool_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3, byte arg4, NativeHandle arg5);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static IntPtr IntPtr_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle_bool_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3, byte arg4, NativeHandle arg5);

		/// <summary>
		/// A double result is read from wherever the ABI returns floating point values. Declaring
		/// it as IntPtr would read the integer return register and give an unrelated value.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static double Double_objc_msgSend_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static double Double_objc_msgSendSuper_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1);

		/// <summary>
		/// The nfloat result is 4 bytes on 32-bit and 8 on 64-bit, matching a CGFloat-returning
		/// method on either word size.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static nfloat nfloat_objc_msgSend (IntPtr receiver, IntPtr selector);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static nfloat nfloat_objc_msgSendSuper (IntPtr receiver, IntPtr selector);

		/// <summary>
		/// A single CGFloat parameter, passed as nfloat so its width tracks the process.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend_nfloat (IntPtr receiver, IntPtr selector, nfloat arg1);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper_nfloat (IntPtr receiver, IntPtr selector, nfloat arg1);

		/// <summary>
		/// Two handles in and a raw pointer out. The result is not wrapped, so the caller decides
		/// how to treat it.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static IntPtr IntPtr_objc_msgSend_NativeHandle_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static IntPtr IntPtr_objc_msgSendSuper_NativeHandle_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2);

		/// <summary>
		/// One handle in and a raw IntPtr out, the untyped counterpart of the
		/// NativeHandle-returning form with one handle.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static IntPtr IntPtr_objc_msgSend_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static IntPtr IntPtr_objc_msgSendSuper_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1);

		/// <summary>
		/// Floating and pointer arguments can travel in separate register sets, so their order and
		/// types here must mirror the native method's parameter list exactly.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend_nfloat_NativeHandle (IntPtr receiver, IntPtr selector, nfloat arg1, NativeHandle arg2);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper_nfloat_NativeHandle (IntPtr receiver, IntPtr selector, nfloat arg1, NativeHandle arg2);

		/// <summary>
		/// Two CGFloat values followed by a handle. The handle still counts as the third parameter
		/// even if it lands in an integer register.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend_nfloat_nfloat_NativeHandle (IntPtr receiver, IntPtr selector, nfloat arg1, nfloat arg2, NativeHandle arg3);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper_nfloat_nfloat_NativeHandle (IntPtr receiver, IntPtr selector, nfloat arg1, nfloat arg2, NativeHandle arg3);

		/// <summary>
		/// Three handle arguments with no result.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend_NativeHandle_NativeHandle_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper_NativeHandle_NativeHandle_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, NativeHandle arg3);

		/// <summary>
		/// CGPoint is two nfloats, 8 bytes on 32-bit and 16 on 64-bit. This plain form expects the
		/// struct back in registers, which holds only on ABIs that return a struct of that size
		/// that way.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static CGPoint CGPoint_objc_msgSend_CGPoint_NativeHandle (IntPtr receiver, IntPtr selector, CGPoint arg1, NativeHandle arg2);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static CGPoint CGPoint_objc_msgSendSuper_CGPoint_NativeHandle (IntPtr receiver, IntPtr selector, CGPoint arg1, NativeHandle arg2);

		/// <summary>
		/// The _stret form returns nothing. The caller passes retval pointing at writable CGPoint
		/// storage, and the method writes its result there through a hidden first argument. That is
		/// why retval comes before receiver here. The storage must stay in place for the whole
		/// call, as a local variable does.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend_stret")]
		public unsafe extern static void CGPoint_objc_msgSend_stret_CGPoint_NativeHandle (CGPoint* retval, IntPtr receiver, IntPtr selector, CGPoint arg1, NativeHandle arg2);

		/// <summary>
		/// Both rules apply at once: receiver is the objc_super pointer and retval is the result
		/// buffer.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper_stret")]
		public unsafe extern static void CGPoint_objc_msgSendSuper_stret_CGPoint_NativeHandle (CGPoint* retval, IntPtr receiver, IntPtr selector, CGPoint arg1, NativeHandle arg2);

		/// <summary>
		/// CGRect is four nfloats, 16 bytes on 32-bit and 32 on 64-bit. A register return works
		/// only where the ABI allows structs that large; elsewhere the stret twin is the matching
		/// form.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static CGRect CGRect_objc_msgSend_CGRect_NativeHandle (IntPtr receiver, IntPtr selector, CGRect arg1, NativeHandle arg2);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static CGRect CGRect_objc_msgSendSuper_CGRect_NativeHandle (IntPtr receiver, IntPtr selector, CGRect arg1, NativeHandle arg2);

		/// <summary>
		/// Same stret layout for a CGRect: (retval, receiver, selector, rect, handle) natively. The
		/// rect argument is still passed by value.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend_stret")]
		public unsafe extern static void CGRect_objc_msgSend_stret_CGRect_NativeHandle (CGRect* retval, IntPtr receiver, IntPtr selector, CGRect arg1, NativeHandle arg2);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper_stret")]
		public unsafe extern static void CGRect_objc_msgSendSuper_stret_CGRect_NativeHandle (CGRect* retval, IntPtr receiver, IntPtr selector, CGRect arg1, NativeHandle arg2);

		/// <summary>
		/// Two handles and a trailing BOOL byte, with no result.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend_NativeHandle_NativeHandle_bool (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, byte arg3);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper_NativeHandle_NativeHandle_bool (IntPtr receiver, IntPtr selector, NativeHandle arg1, NativeHandle arg2, byte arg3);

		/// <summary>
		/// Four CGFloat values and three handles follow the selector. On ABIs that split floating
		/// and integer registers, each group fills its own registers in order, and any overflow
		/// goes to the stack in declaration order.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static NativeHandle NativeHandle_objc_msgSend_nfloat_nfloat_nfloat_nfloat_NativeHandle_NativeHandle_NativeHandle (IntPtr receiver, IntPtr selector, nfloat arg1, nfloat arg2, nfloat arg3, nfloat arg4, NativeHandle arg5, NativeHandle arg6, NativeHandle arg7);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static NativeHandle NativeHandle_objc_msgSendSuper_nfloat_nfloat_nfloat_nfloat_NativeHandle_NativeHandle_NativeHandle (IntPtr receiver, IntPtr selector, nfloat arg1, nfloat arg2, nfloat arg3, nfloat arg4, NativeHandle arg5, NativeHandle arg6, NativeHandle arg7);

		/// <summary>
		/// A CGRect returned with no arguments, read from registers, so it applies only where the
		/// ABI returns a rect that way.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static CGRect CGRect_objc_msgSend (IntPtr receiver, IntPtr selector);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static CGRect CGRect_objc_msgSendSuper (IntPtr receiver, IntPtr selector);

		/// <summary>
		/// With no arguments, the native call is simply (retval, receiver, selector), and the rect
		/// arrives in *retval.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend_stret")]
		public unsafe extern static void CGRect_objc_msgSend_stret (CGRect* retval, IntPtr receiver, IntPtr selector);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper_stret")]
		public unsafe extern static void CGRect_objc_msgSendSuper_stret (CGRect* retval, IntPtr receiver, IntPtr selector);

		/// <summary>
		/// A double result with no arguments.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static double Double_objc_msgSend (IntPtr receiver, IntPtr selector);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static double Double_objc_msgSendSuper (IntPtr receiver, IntPtr selector);

		/// <summary>
		/// Two CGFloat values in and an object handle out.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static NativeHandle NativeHandle_objc_msgSend_nfloat_nfloat (IntPtr receiver, IntPtr selector, nfloat arg1, nfloat arg2);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static NativeHandle NativeHandle_objc_msgSendSuper_nfloat_nfloat (IntPtr receiver, IntPtr selector, nfloat arg1, nfloat arg2);

		/// <summary>
		/// Seven nfloat arguments. Those beyond the available floating point registers are pushed
		/// to the stack, which the runtime forwards untouched, so their count and widths must match
		/// the method exactly.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static nfloat nfloat_objc_msgSend_nfloat_nfloat_nfloat_nfloat_nfloat_nfloat_nfloat (IntPtr receiver, IntPtr selector, nfloat arg1, nfloat arg2, nfloat arg3, nfloat arg4, nfloat arg5, nfloat arg6, nfloat arg7);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static nfloat nfloat_objc_msgSendSuper_nfloat_nfloat_nfloat_nfloat_nfloat_nfloat_nfloat (IntPtr receiver, IntPtr selector, nfloat arg1, nfloat arg2, nfloat arg3, nfloat arg4, nfloat arg5, nfloat arg6, nfloat arg7);

		/// <summary>
		/// The IntPtr argument has the same width as a handle; the difference exists only on the
		/// managed side.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static NativeHandle NativeHandle_objc_msgSend_NativeHandle_IntPtr (IntPtr receiver, IntPtr selector, NativeHandle arg1, IntPtr arg2);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static NativeHandle NativeHandle_objc_msgSendSuper_NativeHandle_IntPtr (IntPtr receiver, IntPtr selector, NativeHandle arg1, IntPtr arg2);

		/// <summary>
		/// A BOOL byte result for a method taking one handle; a nonzero byte means YES.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static byte bool_objc_msgSend_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static byte bool_objc_msgSendSuper_NativeHandle (IntPtr receiver, IntPtr selector, NativeHandle arg1);

		/// <summary>
		/// One CGFloat in and a handle out.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static NativeHandle NativeHandle_objc_msgSend_nfloat (IntPtr receiver, IntPtr selector, nfloat arg1);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static NativeHandle NativeHandle_objc_msgSendSuper_nfloat (IntPtr receiver, IntPtr selector, nfloat arg1);

		/// <summary>
		/// Four CGFloat values in and a handle out, for example x, y, width and height passed as
		/// separate numbers rather than as a CGRect.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static NativeHandle NativeHandle_objc_msgSend_nfloat_nfloat_nfloat_nfloat (IntPtr receiver, IntPtr selector, nfloat arg1, nfloat arg2, nfloat arg3, nfloat arg4);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static NativeHandle NativeHandle_objc_msgSendSuper_nfloat_nfloat_nfloat_nfloat (IntPtr receiver, IntPtr selector, nfloat arg1, nfloat arg2, nfloat arg3, nfloat arg4);

		/// <summary>
		/// Three CGPoint values are passed by value after four CGFloat values. Each struct is laid
		/// out under the ABI's rules for aggregates, so their field types must stay two nfloats.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static CGPoint CGPoint_objc_msgSend_nfloat_nfloat_nfloat_nfloat_CGPoint_CGPoint_CGPoint (IntPtr receiver, IntPtr selector, nfloat arg1, nfloat arg2, nfloat arg3, nfloat arg4, CGPoint arg5, CGPoint arg6, CGPoint arg7);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static CGPoint CGPoint_objc_msgSendSuper_nfloat_nfloat_nfloat_nfloat_CGPoint_CGPoint_CGPoint (IntPtr receiver, IntPtr selector, nfloat arg1, nfloat arg2, nfloat arg3, nfloat arg4, CGPoint arg5, CGPoint arg6, CGPoint arg7);

		/// <summary>
		/// The stret variant of the signature above: retval first, then receiver, selector and the
		/// seven arguments.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend_stret")]
		public unsafe extern static void CGPoint_objc_msgSend_stret_nfloat_nfloat_nfloat_nfloat_CGPoint_CGPoint_CGPoint (CGPoint* retval, IntPtr receiver, IntPtr selector, nfloat arg1, nfloat arg2, nfloat arg3, nfloat arg4, CGPoint arg5, CGPoint arg6, CGPoint arg7);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper_stret")]
		public unsafe extern static void CGPoint_objc_msgSendSuper_stret_nfloat_nfloat_nfloat_nfloat_CGPoint_CGPoint_CGPoint (CGPoint* retval, IntPtr receiver, IntPtr selector, nfloat arg1, nfloat arg2, nfloat arg3, nfloat arg4, CGPoint arg5, CGPoint arg6, CGPoint arg7);

		/// <summary>
		/// A CGPoint result with no arguments, read from registers.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static CGPoint CGPoint_objc_msgSend (IntPtr receiver, IntPtr selector);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static CGPoint CGPoint_objc_msgSendSuper (IntPtr receiver, IntPtr selector);

		/// <summary>
		/// The result is written to *retval instead of being returned.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend_stret")]
		public unsafe extern static void CGPoint_objc_msgSend_stret (CGPoint* retval, IntPtr receiver, IntPtr selector);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper_stret")]
		public unsafe extern static void CGPoint_objc_msgSendSuper_stret (CGPoint* retval, IntPtr receiver, IntPtr selector);

		/// <summary>
		/// One CGPoint passed by value, two nfloats wide.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend_CGPoint (IntPtr receiver, IntPtr selector, CGPoint arg1);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper_CGPoint (IntPtr receiver, IntPtr selector, CGPoint arg1);

		/// <summary>
		/// Two points in by value and a handle out.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static NativeHandle NativeHandle_objc_msgSend_CGPoint_CGPoint (IntPtr receiver, IntPtr selector, CGPoint arg1, CGPoint arg2);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static NativeHandle NativeHandle_objc_msgSendSuper_CGPoint_CGPoint (IntPtr receiver, IntPtr selector, CGPoint arg1, CGPoint arg2);

		/// <summary>
		/// One point in by value and a handle out.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static NativeHandle NativeHandle_objc_msgSend_CGPoint (IntPtr receiver, IntPtr selector, CGPoint arg1);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static NativeHandle NativeHandle_objc_msgSendSuper_CGPoint (IntPtr receiver, IntPtr selector, CGPoint arg1);

		/// <summary>
		/// CGSize is two nfloats, width and height, so it has the same size as CGPoint and the same
		/// return rules apply: 8 bytes on 32-bit and 16 on 64-bit.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static CGSize CGSize_objc_msgSend_nfloat_nfloat_nfloat_nfloat_CGSize_CGSize_CGSize (IntPtr receiver, IntPtr selector, nfloat arg1, nfloat arg2, nfloat arg3, nfloat arg4, CGSize arg5, CGSize arg6, CGSize arg7);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static CGSize CGSize_objc_msgSendSuper_nfloat_nfloat_nfloat_nfloat_CGSize_CGSize_CGSize (IntPtr receiver, IntPtr selector, nfloat arg1, nfloat arg2, nfloat arg3, nfloat arg4, CGSize arg5, CGSize arg6, CGSize arg7);

		/// <summary>
		/// Stret form for a CGSize result with seven arguments; retval receives the size.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend_stret")]
		public unsafe extern static void CGSize_objc_msgSend_stret_nfloat_nfloat_nfloat_nfloat_CGSize_CGSize_CGSize (CGSize* retval, IntPtr receiver, IntPtr selector, nfloat arg1, nfloat arg2, nfloat arg3, nfloat arg4, CGSize arg5, CGSize arg6, CGSize arg7);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper_stret")]
		public unsafe extern static void CGSize_objc_msgSendSuper_stret_nfloat_nfloat_nfloat_nfloat_CGSize_CGSize_CGSize (CGSize* retval, IntPtr receiver, IntPtr selector, nfloat arg1, nfloat arg2, nfloat arg3, nfloat arg4, CGSize arg5, CGSize arg6, CGSize arg7);

		/// <summary>
		/// A CGSize returned in registers with no arguments.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static CGSize CGSize_objc_msgSend (IntPtr receiver, IntPtr selector);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static CGSize CGSize_objc_msgSendSuper (IntPtr receiver, IntPtr selector);

		/// <summary>
		/// The CGSize result goes through retval, which must point at storage the method can write.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend_stret")]
		public unsafe extern static void CGSize_objc_msgSend_stret (CGSize* retval, IntPtr receiver, IntPtr selector);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper_stret")]
		public unsafe extern static void CGSize_objc_msgSendSuper_stret (CGSize* retval, IntPtr receiver, IntPtr selector);

		/// <summary>
		/// One CGSize passed by value.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static void void_objc_msgSend_CGSize (IntPtr receiver, IntPtr selector, CGSize arg1);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static void void_objc_msgSendSuper_CGSize (IntPtr receiver, IntPtr selector, CGSize arg1);

		/// <summary>
		/// Two sizes in by value and a handle out.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static NativeHandle NativeHandle_objc_msgSend_CGSize_CGSize (IntPtr receiver, IntPtr selector, CGSize arg1, CGSize arg2);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static NativeHandle NativeHandle_objc_msgSendSuper_CGSize_CGSize (IntPtr receiver, IntPtr selector, CGSize arg1, CGSize arg2);

		/// <summary>
		/// One size in by value and a handle out.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSend")]
		public extern static NativeHandle NativeHandle_objc_msgSend_CGSize (IntPtr receiver, IntPtr selector, CGSize arg1);

		[MethodImpl (MethodImplOptions.NoInlining)]
		[DllImport (LIBOBJC_DYLIB, EntryPoint="objc_msgSendSuper")]
		public extern static NativeHandle NativeHandle_objc_msgSendSuper_CGSize (IntPtr receiver, IntPtr selector, CGSize arg1);

		/// <summary>
		/// Declaring a static constructor, even an empty one, keeps the compiler from marking the
		/// class beforefieldinit. Type initialization therefore runs exactly when a static member
		/// is first accessed, not at a point the runtime chooses.
		/// </summary>
		[MethodImpl (MethodImplOptions.NoInlining)]
		static Messaging ()
		{
		}
	}
}
