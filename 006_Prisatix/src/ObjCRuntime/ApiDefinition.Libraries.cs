/*
 * Holds a static readonly handle slot, Libraries.Prisatix.Handle, for binding code.
 */
using ObjCRuntime;

#nullable enable

namespace ObjCRuntime {

	[BindingImpl(BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	static internal class Libraries {

		static public class Prisatix {
			static public readonly nint Handle;
		}
	}
}
