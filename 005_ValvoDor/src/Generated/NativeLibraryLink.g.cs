// Stand-in for the binding's native reference (the LinkWith of the SDK's static library): the
// SDK's stand-in native library (stubs/ValvoDorNative) is loaded with the binding, as the
// linked library is present in the app.
using System.Runtime.CompilerServices;

namespace ValvoDor {
	static class NativeLibraryLink {
		[ModuleInitializer]
		internal static void Link () => ValvoDorNative.NativeLibrary.Load ();
	}
}
