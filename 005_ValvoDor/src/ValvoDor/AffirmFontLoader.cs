using Foundation;
using ObjCRuntime;

namespace ValvoDor
{
	// @interface AffirmFontLoader : NSObject
	[BaseType (typeof(NSObject))]
	interface AffirmFontLoader
	{
		// +(void)loadFontIfNeeded;
		[Static]
		[Export ("loadFontIfNeeded")]
		void LoadFontIfNeeded ();
	}
}
