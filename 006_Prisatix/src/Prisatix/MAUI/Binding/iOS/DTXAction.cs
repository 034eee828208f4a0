/*
 * Wraps a native action object so managed code can time a named user action, nest it under a
 * parent, report events, errors and values into it, and close it by leaving or cancelling. Both
 * this class's static EnterActionWithName and DTXState.EnterActionWithName ask NativeAgent.Shared
 * to enter the action and keep the result. Every instance call then goes to that kept native
 * action.
 */
using PrisatixNative;

namespace Prisatix.MAUI.Binding.iOS {
	/// <summary>
	/// Binding of a native user action. An action made with the default constructor was never
	/// entered, so its calls reach no native action. The native library is the PrisatixNative
	/// stand-in.
	/// </summary>
	[global::Foundation.Register ("DTXAction", true)]
	public class DTXAction : global::Foundation.NSObject {
		/// <summary>
		/// Set only by the internal constructor. It stays null for an action made with the default
		/// constructor, which is why every member below checks it before use.
		/// </summary>
		readonly NativeAction nativeAction;

		[global::Foundation.Export ("init")]
		public DTXAction ()
		{
		}

		internal DTXAction (NativeAction nativeAction)
		{
			this.nativeAction = nativeAction;
		}

		[global::ObjCRuntime.BindingImpl ((global::ObjCRuntime.BindingImplOptions)3)]
		[global::Foundation.Export ("enterActionWithName:parentAction:")]
		public static DTXAction EnterActionWithName (string name, DTXAction parentAction)
		{
			// A null parent, or a parent made with the default constructor, passes a null parent
			// action, so the new action is entered with no parent.
			return new DTXAction (NativeAgent.Shared.EnterAction (name, parentAction?.nativeAction));
		}

		[global::ObjCRuntime.BindingImpl ((global::ObjCRuntime.BindingImplOptions)3)]
		[global::Foundation.Export ("reportExternalCrashForPlatformType:crashName:reason:stacktrace:")]
		public static void ReportExternalCrashForPlatformType (Enums.Prisatix.DTXActionPlatformType platformType, string crashName, string reason, string stacktrace)
		{
			// The platform type goes to the agent as an int.
			NativeAgent.Shared.ReportExternalCrash ((int) platformType, crashName, reason, stacktrace);
		}

		/// <summary>
		/// Returns false, not an error, when there is no native action.
		/// </summary>
		public virtual bool IsOpen {
			[global::Foundation.Export ("isOpen")]
			get { return nativeAction != null && nativeAction.IsOpen; }
		}

		[global::Foundation.Export ("leaveAction")]
		public virtual void LeaveAction ()
		{
			// Like the calls below it, this does nothing when there is no native action.
			nativeAction?.Leave ();
		}

		[global::Foundation.Export ("cancel")]
		public virtual void Cancel ()
		{
			nativeAction?.Cancel ();
		}

		[global::Foundation.Export ("reportEventWithName:")]
		public virtual void ReportEvent (string eventName)
		{
			nativeAction?.ReportEvent (eventName);
		}

		[global::Foundation.Export ("reportErrorWithName:errorValue:")]
		public virtual void ReportError (string errorName, int errorCode)
		{
			nativeAction?.ReportError (errorName, errorCode);
		}

		[global::Foundation.Export ("reportValueWithName:intValue:")]
		public virtual void ReportValue (string valueName, int value)
		{
			nativeAction?.ReportValue (valueName, value);
		}

		[global::Foundation.Export ("reportValueWithName:doubleValue:")]
		public virtual void ReportValue (string valueName, double value)
		{
			nativeAction?.ReportValue (valueName, value);
		}

		[global::Foundation.Export ("reportValueWithName:stringValue:")]
		public virtual void ReportValue (string valueName, string value)
		{
			nativeAction?.ReportValue (valueName, value);
		}

		[global::Foundation.Export ("getRequestTagForURL:")]
		public virtual string GetRequestTag (string url)
		{
			// The tag comes from the agent for this action's native action, which is null for an
			// action made with the default constructor.
			return NativeAgent.Shared.RequestTag (nativeAction);
		}
	}
}
