/*
 * Declares UIImageUtils, a static class holding only a native class-handle field and an empty
 * static constructor.
 */
using System.Runtime.CompilerServices;
using ObjCRuntime;

namespace ValvoDor {
	public static class UIImageUtils {
		[MethodImpl (MethodImplOptions.NoInlining)]
		static UIImageUtils () {}

		[BindingImpl (BindingImplOptions.Optimizable | BindingImplOptions.GeneratedCode)]
		static readonly NativeHandle class_ptr;
	}
}
