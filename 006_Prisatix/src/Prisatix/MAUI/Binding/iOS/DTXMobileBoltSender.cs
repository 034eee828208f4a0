using System.Collections.Generic;
using PrisatixNative;

namespace Prisatix.MAUI.Binding.iOS {
	/// <summary>
	/// Binding of the native business-event sender: the type and attributes set on it go out as
	/// one event on Start. The native library is the PrisatixNative stand-in.
	/// </summary>
	[global::Foundation.Register ("DTXMobileBoltSender", true)]
	public class DTXMobileBoltSender : global::Foundation.NSObject {
		string type;
		Dictionary<string, object> attributes;

		[global::Foundation.Export ("init")]
		public DTXMobileBoltSender ()
		{
		}

		[global::Foundation.Export ("setCustomAttributes:forType:")]
		public virtual void SetCustomAttributesForType (string type, Dictionary<string, object> attributes)
		{
			this.type = type;
			this.attributes = attributes;
		}

		[global::Foundation.Export ("start")]
		public virtual void Start ()
		{
			NativeAgent.Shared.SendBizEvent (type, attributes);
		}
	}
}
