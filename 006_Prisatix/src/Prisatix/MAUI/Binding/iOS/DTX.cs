using PrisatixNative;

namespace Prisatix.MAUI.Binding.iOS {
	/// <summary>
	/// Binding of the native agent's class-level calls. The native library is the PrisatixNative
	/// stand-in.
	/// </summary>
	[global::Foundation.Register ("DTX", true)]
	public class DTX : global::Foundation.NSObject {
		[global::ObjCRuntime.BindingImpl ((global::ObjCRuntime.BindingImplOptions)3)]
		[global::Foundation.Export ("flushEvents")]
		public static void FlushEvents ()
		{
			NativeAgent.Shared.Flush ();
		}
	}
}
