/*
 * Gives managed code one process-wide entry to the native agent: agent setup and teardown, ending
 * a visit, naming the user, GPS location, events with attributes, entering top-level actions and
 * request tags. It keeps no agent state of its own. Every call is forwarded to NativeAgent.Shared,
 * so the DTXState instance is only the object these methods hang on.
 */
using System.Collections.Generic;
using PrisatixNative;

namespace Prisatix.MAUI.Binding.iOS {
	/// <summary>
	/// Binding of the native agent's shared state: setup, visits, user, location and the actions
	/// entered by name. The native library is the PrisatixNative stand-in.
	/// </summary>
	[global::Foundation.Register ("DTXState", true)]
	public class DTXState : global::Foundation.NSObject {
		/// <summary>
		/// Created on the first call to SharedState and kept for the rest of the process.
		/// </summary>
		static DTXState sharedState;

		[global::ObjCRuntime.BindingImpl ((global::ObjCRuntime.BindingImplOptions)3)]
		[global::Foundation.Export ("sharedState")]
		public static DTXState SharedState ()
		{
			// The first call creates the instance, and every later call returns that same one.
			return sharedState ??= new DTXState ();
		}

		[global::ObjCRuntime.BindingImpl ((global::ObjCRuntime.BindingImplOptions)3)]
		[global::Foundation.Export ("setupAgentWithAppID:beaconURL:allowAnyCert:userOptIn:")]
		public virtual void SetupAgentWithAppID (string appId, string beaconUrl, bool allowAnyCert, bool userOptIn)
		{
			NativeAgent.Shared.Setup (appId, beaconUrl, allowAnyCert, userOptIn);
		}

		[global::ObjCRuntime.BindingImpl ((global::ObjCRuntime.BindingImplOptions)3)]
		[global::Foundation.Export ("desetupAgent")]
		public virtual void DesetupAgent ()
		{
			NativeAgent.Shared.Desetup ();
		}

		[global::ObjCRuntime.BindingImpl ((global::ObjCRuntime.BindingImplOptions)3)]
		[global::Foundation.Export ("endVisit")]
		public virtual void EndVisit ()
		{
			NativeAgent.Shared.EndVisit ();
		}

		[global::ObjCRuntime.BindingImpl ((global::ObjCRuntime.BindingImplOptions)3)]
		[global::Foundation.Export ("identifyUser:")]
		public virtual void IdentifyUser (string user)
		{
			NativeAgent.Shared.IdentifyUser (user);
		}

		[global::ObjCRuntime.BindingImpl ((global::ObjCRuntime.BindingImplOptions)3)]
		[global::Foundation.Export ("setGpsLocationWithLatitude:longitude:")]
		public virtual void SetGpsLocationWithLatitude (double latitude, double longitude)
		{
			NativeAgent.Shared.SetGpsLocation (latitude, longitude);
		}

		[global::ObjCRuntime.BindingImpl ((global::ObjCRuntime.BindingImplOptions)3)]
		[global::Foundation.Export ("reportEventWithName:attributes:")]
		public virtual void ReportEventWithName (string name, Dictionary<string, object> attributes)
		{
			NativeAgent.Shared.ReportEvent (name, attributes);
		}

		[global::ObjCRuntime.BindingImpl ((global::ObjCRuntime.BindingImplOptions)3)]
		[global::Foundation.Export ("enterActionWithName:")]
		public virtual DTXAction EnterActionWithName (string name)
		{
			// Enters an action with no parent. For a nested action, use
			// DTXAction.EnterActionWithName with a parent.
			return new DTXAction (NativeAgent.Shared.EnterAction (name));
		}

		/// <summary>The tag of the innermost open action (action 0 when none is open).</summary>
		[global::ObjCRuntime.BindingImpl ((global::ObjCRuntime.BindingImplOptions)3)]
		[global::Foundation.Export ("requestTagForURL:")]
		public virtual string RequestTagForUrl (string url)
		{
			// Unlike DTXAction.GetRequestTag, this takes the tag for whatever action the agent
			// holds as current, not for a given action.
			return NativeAgent.Shared.RequestTag (NativeAgent.Shared.CurrentAction);
		}

		[global::ObjCRuntime.BindingImpl ((global::ObjCRuntime.BindingImplOptions)3)]
		[global::Foundation.Export ("requestTagHeader")]
		public virtual string RequestTagHeader ()
		{
			// Read from a static member of NativeAgent, not from the shared agent instance.
			return NativeAgent.RequestTagHeader;
		}
	}
}
