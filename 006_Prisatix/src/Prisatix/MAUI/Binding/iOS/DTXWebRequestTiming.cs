/*
 * Times one web request through a native timing object that the agent creates for a request tag
 * and URL. TimingWithRequestTag is the way to get a working timing. Start and the Stop overloads
 * then forward to that native object, passing the response code, message and sizes when they are
 * given.
 */
using PrisatixNative;

namespace Prisatix.MAUI.Binding.iOS {
	/// <summary>
	/// Binding of the native timing of one tagged web request. One made with the default
	/// constructor times nothing. The native library is the PrisatixNative stand-in.
	/// </summary>
	[global::Foundation.Register ("DTXWebRequestTiming", true)]
	public class DTXWebRequestTiming : global::Foundation.NSObject {
		/// <summary>
		/// Null for a timing made with the default constructor, in which case Start and every Stop
		/// do nothing.
		/// </summary>
		readonly NativeWebRequestTiming nativeTiming;

		[global::Foundation.Export ("init")]
		public DTXWebRequestTiming ()
		{
		}

		internal DTXWebRequestTiming (NativeWebRequestTiming nativeTiming)
		{
			this.nativeTiming = nativeTiming;
		}

		[global::ObjCRuntime.BindingImpl ((global::ObjCRuntime.BindingImplOptions)3)]
		[global::Foundation.Export ("timingWithRequestTag:url:")]
		public static DTXWebRequestTiming TimingWithRequestTag (string requestTag, string url)
		{
			// The request tag and URL go to the agent unchanged. Nothing here checks that the tag
			// came from the agent.
			return new DTXWebRequestTiming (NativeAgent.Shared.CreateTiming (requestTag, url));
		}

		[global::Foundation.Export ("startWebRequestTiming")]
		public virtual void Start ()
		{
			nativeTiming?.Start ();
		}

		[global::Foundation.Export ("stopWebRequestTiming")]
		public virtual void Stop ()
		{
			nativeTiming?.Stop ();
		}

		[global::Foundation.Export ("stopWebRequestTimingWithUrl:responseCode:responseMessage:")]
		public virtual void StopEventWithUrl (string url, int statusCode, string respPhrase)
		{
			nativeTiming?.Stop (url, statusCode, respPhrase);
		}

		[global::Foundation.Export ("stopWebRequestTimingWithUrl:responseCode:responseMessage:requestSize:responseSize:")]
		public virtual void StopEventWithUrl (string url, int statusCode, string respPhrase, long requestSize, long responseSize)
		{
			nativeTiming?.Stop (url, statusCode, respPhrase, requestSize, responseSize);
		}
	}
}
