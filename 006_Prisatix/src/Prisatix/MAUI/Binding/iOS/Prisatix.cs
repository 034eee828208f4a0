namespace Prisatix.MAUI.Binding.iOS {
	/// <summary>
	/// The second Register argument marks this type as a wrapper around an existing Objective-C
	/// class called Prisatix, so no new native class is created at runtime. Each static method
	/// below is bound by its Export selector to a class method of that native class, and the
	/// selector text must match the native declaration exactly, including every colon.
	/// </summary>
	[global::Foundation.Register ("Prisatix", true)]
	public class Prisatix : global::Foundation.NSObject {
		/// <summary>Applies user privacy options to the SDK.</summary>
		/// <param name="userOptions">Privacy settings of the user.</param>
		/// <param name="completion">The completion callback of this function.</param>
		/// <remarks>
		/// 	<para>Apply user privacy options to the SDK instead of what was configured at bootstrap.</para>
		///     <para>If the completion block is not nil, the <paramref name="completion" /> block will be executed upon completion of the action.</para>
		/// </remarks>
		[global::System.Runtime.CompilerServices.MethodImpl (global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::ObjCRuntime.BindingImpl ((global::ObjCRuntime.BindingImplOptions)3)]
		[global::Foundation.Export ("applyUserPrivacyOptions:completion:")]
		public static void ApplyUserPrivacyOptions (DTXUserPrivacyOptions userOptions, global::System.Action<bool> completion)
		{
			global::PrisatixNative.NativeAgent.Shared.DataCollectionLevel = (int) userOptions.DataCollectionLevel;
			global::PrisatixNative.NativeAgent.Shared.CrashReportingOptedIn = userOptions.CrashReportingOptedIn;
			global::PrisatixNative.NativeAgent.Shared.CrashReplayOptedIn = userOptions.CrashReplayOptedIn;
			completion?.Invoke (true);
		}

		/// <summary>The privacy options in force.</summary>
		[global::ObjCRuntime.BindingImpl ((global::ObjCRuntime.BindingImplOptions)3)]
		[global::Foundation.Export ("userPrivacyOptions")]
		public static DTXUserPrivacyOptions UserPrivacyOptions ()
		{
			return new DTXUserPrivacyOptions {
				DataCollectionLevel = (Enums.Prisatix.DTX_DataCollectionLevel) global::PrisatixNative.NativeAgent.Shared.DataCollectionLevel,
				CrashReportingOptedIn = global::PrisatixNative.NativeAgent.Shared.CrashReportingOptedIn,
				CrashReplayOptedIn = global::PrisatixNative.NativeAgent.Shared.CrashReplayOptedIn,
			};
		}

		/// <summary>Send event with specific type and custom payload</summary>
		/// <param name="type">Type of the BizEvent</param>
		/// <param name="attributes">an Object that contains the payload with the required key-value pairs <p>Only a limited set of supported data types will be used as part of the payload. -* This includes String, Boolean, Double, Int64, Int32, UInt64, UInt32, DTXBizEventNumber, BizEventDataArray, BizEventDataObject</p></param>
		/// <remarks>
		/// 	<para>This method is used to send a custom bizEvent with type and payload</para>
		///     <para>Only a limited set of supported data types will be used as payload values</para>
		/// </remarks>
		[global::System.Runtime.CompilerServices.MethodImpl (global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::Foundation.Export ("sendBizEventWithType:attributes:")]
		[global::ObjCRuntime.BindingImpl ((global::ObjCRuntime.BindingImplOptions)3)]
		public static void SendBizEventWithType (string type, global::Foundation.NSMutableDictionary<global::Foundation.NSString, global::Foundation.NSObject> attributes)
		{
			global::PrisatixNative.NativeAgent.Shared.SendBizEvent (type, ToDictionary (attributes));
		}

		/// <summary>Sends a custom event with a single parameter associated.</summary>
		/// <param name="name">A human readable event name.</param>
		/// <param name="attributes">A dictionary with additional attributes for the event.</param>
		/// <remarks><para>Empty / nil event names are ignored.</para></remarks>
		[global::System.Runtime.CompilerServices.MethodImpl (global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::Foundation.Export ("sendEventWithName:attributes:")]
		[global::ObjCRuntime.BindingImpl ((global::ObjCRuntime.BindingImplOptions)3)]
		public static void SendEventWithName (string name, global::Foundation.NSMutableDictionary<global::Foundation.NSString, global::Foundation.NSObject> attributes)
		{
			global::PrisatixNative.NativeAgent.Shared.ReportEvent (name, ToDictionary (attributes));
		}

		static global::System.Collections.Generic.Dictionary<string, object> ToDictionary (global::Foundation.NSDictionary attributes)
		{
			var result = new global::System.Collections.Generic.Dictionary<string, object> ();
			if (attributes != null)
				foreach (var entry in attributes)
					result [entry.Key.ToString ()] = entry.Value?.ToString ();
			return result;
		}

		/// <summary>Applies the data collection level to the SDK.</summary>
		/// <param name="dataCollectionLevel">The level of data collection that should be applied.</param>
		/// <param name="completion">The completion callback of this function.</param>
		/// <remarks>If the completion block is not nil, the <paramref name="completion" /> block will be executed upon completion of the action.</remarks>
		[global::System.Runtime.CompilerServices.MethodImpl (global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::Foundation.Export ("setDataCollectionLevel:completion:")]
		[global::ObjCRuntime.BindingImpl ((global::ObjCRuntime.BindingImplOptions)3)]
		public static void SetDataCollectionLevel (Enums.Prisatix.DTX_DataCollectionLevel dataCollectionLevel, global::System.Action<bool> completion)
		{
			global::PrisatixNative.NativeAgent.Shared.DataCollectionLevel = (int) dataCollectionLevel;
			completion?.Invoke (true);
		}

		/// <summary>
		///             <para> Sets the monitoring cookie to plugin for http request </para>
		///           </summary>
		/// <param name="cookieString">cookie String to be set</param>
		/// <remarks>
		///           <para>This method used to set cookie to plugin which is used for http communication</para>
		///         </remarks>
		[global::System.Runtime.CompilerServices.MethodImpl (global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::ObjCRuntime.BindingImpl ((global::ObjCRuntime.BindingImplOptions)3)]
		[global::Foundation.Export ("setMonitorCookie:")]
		public static void SetMonitorCookie (string cookieString)
		{
			global::PrisatixNative.NativeAgent.Shared.MonitorCookie = cookieString;
		}

		/// <summary>
		/// This property has only a setter, so crash reporting consent can be switched on or off
		/// from C#, but the current value cannot be read back through this binding. Code that needs
		/// the current state has to keep its own copy.
		/// </summary>
		[global::ObjCRuntime.BindingImpl ((global::ObjCRuntime.BindingImplOptions)3)]
		public static bool CrashReportingOptedIn {
			// The export sits on the setter rather than the property, so assigning the property
			// maps to the setCrashReportingOptedIn: selector, following the Objective-C naming
			// pattern for property setters.
			[global::System.Runtime.CompilerServices.MethodImpl (global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::Foundation.Export ("setCrashReportingOptedIn:")]
			set {
				global::PrisatixNative.NativeAgent.Shared.CrashReportingOptedIn = value;
			}
		}

		/// <summary>
		/// The C# runtime runs this static constructor once, before any static member of the type
		/// is first used, so anything placed here runs ahead of the first call into any of the
		/// bound methods above.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl (global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		static Prisatix ()
		{
		}
	}
}
