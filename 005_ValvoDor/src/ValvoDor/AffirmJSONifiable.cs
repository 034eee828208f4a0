using Foundation;
using ObjCRuntime;

namespace ValvoDor
{
	// @protocol AffirmJSONifiable <NSObject, NSSecureCoding>
	[BaseType (typeof(NSObject))]
	[Protocol (Name="AffirmJSONifiable")]
	interface AffirmJSONifiable
	{
	}
}
