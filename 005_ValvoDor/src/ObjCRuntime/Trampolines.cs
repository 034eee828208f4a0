/*
 * Declares managed wrappers for native Objective-C blocks, each nested class deriving from
 * TrampolineBlockBase. Each one exposes a private Invoke whose parameters mirror one block's
 * argument list, so a native block that reaches managed code can be called with typed values.
 */
using System.Runtime.CompilerServices;

using Foundation;
using UIKit;

using ValvoDor;

#nullable enable

namespace ObjCRuntime {
	[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
	static internal partial class Trampolines {
		/// <summary>
		/// Matches a block whose arguments are an AffirmResponse followed by an NSError, in that
		/// order.
		/// </summary>
		internal unsafe sealed class NIDAffirmRequestHandler : TrampolineBlockBase {
			/// <summary>
			/// NoInlining keeps Invoke as a separate method instead of folding it into its callers.
			/// </summary>
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			[MethodImpl (MethodImplOptions.NoInlining)]
			
			private void Invoke (ValvoDor.AffirmResponse response, Foundation.NSError error)
			{
			}
		}

		/// <summary>
		/// Matches a block taking an attributed string, a view controller and an error.
		/// </summary>
		internal unsafe sealed class NIDActionArity3V0 : TrampolineBlockBase {
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			[MethodImpl (MethodImplOptions.NoInlining)]
			
			private void Invoke (Foundation.NSAttributedString arg1, UIKit.UIViewController arg2, Foundation.NSError arg3)
			{
			}
		}

		/// <summary>
		/// Same as the three-argument form, with an NSString added between the attributed string
		/// and the view controller.
		/// </summary>
		internal unsafe sealed class NIDActionArity4V0 : TrampolineBlockBase {
			[BindingImpl (BindingImplOptions.GeneratedCode | BindingImplOptions.Optimizable)]
			[MethodImpl (MethodImplOptions.NoInlining)]
			
			private void Invoke (Foundation.NSAttributedString arg1, Foundation.NSString arg2, UIKit.UIViewController arg3, Foundation.NSError arg4)
			{
			}
		}
	}
}
